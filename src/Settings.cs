/*
 * Toggles sound and music on or off. Each setting is stored as 1 or 0 in PlayerPrefs, and its
 * button is tinted with the Active or inactive colour. A missing key counts as on, and SoundPlayer
 * reads the same "sound" and "music" keys.
 */
using UnityEngine.UI;
using UnityEngine;

public class Settings : MonoBehaviour
{

    public Color inactive;

    public Color Active;

    public Button sound;

    public Button music;


    

    void Awake()
    {
        // Colours both buttons from the saved state before any toggle can run.
        ChangeColor(sound, PlayerPrefs.GetInt("sound", 1));
        ChangeColor(music, PlayerPrefs.GetInt("music", 1));

    }

    public void ChangeSound()
    {
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        ChangeColor(sound, PlayerPrefs.GetInt("sound", 1));
    }

    public void ChangeMusic()
    {
        if (PlayerPrefs.GetInt("music", 1) == 0)
        {
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
        }
        ChangeColor(music, PlayerPrefs.GetInt("music", 1));
    }

    private void ChangeColor(Button button, int state)
    {
        if (state == 0)
        {
            button.image.color = inactive;
        }
        else
        {
            button.image.color = Active;
        }
    }
}

/*
 * Plays background music from this object's AudioSource and short effects by name. It follows the
 * "music" and "sound" switches in PlayerPrefs, which default to on.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public AudioClip button;
    public AudioClip death;
    public AudioClip win;
    AudioSource aSource;

    void Start()
    {
        aSource = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("music",1) ==1)
        {
            aSource.Play();
        }
    }

    public void PlaySound(string name)
    {
        // Passing "music" applies the music switch again, starting or stopping the source.
        if (name == "music"){
            if (PlayerPrefs.GetInt("music",1) ==1)
            {
                aSource.Play();
            }
            else
            {
                aSource.Stop();
            }
        }
        
        // While sound is off no effect plays, and names that match no clip also play nothing.
        if (PlayerPrefs.GetInt("sound",1) ==0)
        {
            return;
        }
        if (name == "button")
        {
            aSource.PlayOneShot(button);
        }
        
        if (name == "death")
        {
            aSource.PlayOneShot(death);
        }

        if (name == "win")
        {
            aSource.PlayOneShot(win);
        }
    }
}

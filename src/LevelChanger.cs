/*
 * Registers the first LevelChanger as the static instance and destroys any later copy; it holds a
 * fade image reference set in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelChanger : MonoBehaviour
{
    public static LevelChanger instance;

    public GameObject fadeImage;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}

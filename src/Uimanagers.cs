/*
 * Button handler that returns to the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Uimanagers : MonoBehaviour
{
    
    public void BackHome()
    {
        SceneManager.LoadScene(0);
    }
    
}

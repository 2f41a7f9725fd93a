/*
 * Keeps one object alive across scene loads, storing the first instance in a static field and
 * destroying later copies in Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public static DontDestroy instance;
    
    private void Awake()
    {
       
        if (instance == null)
        {
            
            instance = this;
        }  
        else if (instance != this) {
            
           
            Destroy(gameObject);
        } 
        
        DontDestroyOnLoad(gameObject);
    }
}

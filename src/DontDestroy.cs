using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public static DontDestroy instante;
    
    [HideInInspector]
    private void Awake()
    {
       
        // The first instance is kept; any later copy destroys its own GameObject.
        if (instante == null)
        {
            
            instante = this;
        }  
        else if (instante != this) {
            
           
            Destroy(gameObject);
        } 
        
        DontDestroyOnLoad(gameObject);
    }
}

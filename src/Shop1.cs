/*
 * Builds the skin shop: it sets itself as the static instance and spawns one SkinHolder1 under
 * content for each SkinData1.
 */
using UnityEngine;

public class Shop1 : MonoBehaviour
{
    public static Shop1 instance;
    public Transform selector;
    public Transform content;

    public GameObject skinHolderPrefab;
    public SkinData1 [] skins;

    

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Assigned before the loop because SetSkinHolder can move the selector through
        // Shop1.instance.
        instance = this;
        Debug.Log(this.gameObject.name);
        
        for (int i = 0; i < skins.Length; i++)
        {
            GameObject g = Instantiate(skinHolderPrefab,content);
            g.GetComponent<SkinHolder1>().SetSkinHolder(skins[i]);
        }
        
    }
    
}

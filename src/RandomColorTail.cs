/*
 * At start, gives this object's LineRenderer one material picked at random, and any index in the
 * list can be chosen.
 */
using UnityEngine;

public class RandomColorTail : MonoBehaviour
{
    public Material[] listOfMaterial;
    void Start()
    {
        gameObject.GetComponent<LineRenderer>().material = listOfMaterial[Random.Range(0, listOfMaterial.Length)];
    }

    
}

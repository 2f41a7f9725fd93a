/*
 * At start, paints every listed object with the same randomly chosen material.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Rangemal : MonoBehaviour
{
   
    public GameObject[] obj;
    public Material[] mal;
    void Start()
    {
        // One index from 0 to 3 is drawn for all objects, so they share a material from the first
        // four entries.
        int index = UnityEngine.Random.Range(0, 4);
       if (obj != null)
       {
        for (int i = 0; i < obj.Length; i++)
        {
           
            if (mal != null)
            {
                obj[i].GetComponent<MeshRenderer>().material = mal[index];
            }
        }
       }
        
    }
}

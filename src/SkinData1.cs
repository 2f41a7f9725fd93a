/*
 * Asset for one shop skin: its price, its icon, whether it starts unlocked, and the prefab it
 * uses.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Skin", menuName = "Create Skin Data")]
public class SkinData1 : ScriptableObject
{

    
    [Header("Shop Info")]
    public int cost;
    public Sprite icon;
    public bool isPreinlocked;

    [Header("Skin Properties")]
    public GameObject prefab;
}

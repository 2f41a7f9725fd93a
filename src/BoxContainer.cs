using UnityEngine;

/// <summary>
/// The cubes under one stretch of road, raised by RoadFormingEffect as the player comes near.
/// </summary>
public class BoxContainer : MonoBehaviour {
    public Transform[] cubes;
    public Transform[] sidesCubes;
}

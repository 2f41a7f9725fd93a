/*
 * Each frame, sets every cube's height from its horizontal distance to the target. Inside radius
 * the height rises linearly from 0 at the target; radius 5, height 2 and distance 2.5 give 1.
 * Cubes farther away sit at full height.
 */
using UnityEngine;

public class RoadCubes : MonoBehaviour
{
    public float height = 2.0f;
    public float radius = 5.0f;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Transform[] cubes;

    void Update()
    {
        foreach (Transform item in cubes) {
            float distance = Vector3.Distance(new Vector3(target.position.x, 0, target.position.z), new Vector3(item.position.x, 0, item.position.z));
            if (distance < radius) {
                item.position = new Vector3(item.position.x, (distance / radius) * height, item.position.z);
            }
            else {
                item.position = new Vector3(item.position.x, height, item.position.z);
            }
        }
    }
}

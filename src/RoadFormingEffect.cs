/*
 * Raises road cubes around this object each frame. It first updates the set of box containers
 * within containerRadius on the horizontal plane. For those containers it lifts cubes along a
 * cubic falloff, lowers the ones outside boxRadius to -5.5, and handles side cubes the same way
 * within sideRaius. A road cube stops being updated once it reaches height 0, so it stays at road
 * level.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadFormingEffect : MonoBehaviour
{
    [SerializeField]
    private float roadHeightDelta = 5.2f;
    [SerializeField]
    private float boxRadius = 3f;
    [SerializeField]
    private float sideRaius = 1f;
    [SerializeField]
    private float containerRadius = 8f;
    [SerializeField]
    private HashSet<BoxContainer> nearBoxContainers = new HashSet<BoxContainer>();

    private BoxContainer[] sceneBoxContainers;

    private void Start()
    {
        // Gathered once, so only containers that exist at Start are ever raised.
        sceneBoxContainers = FindObjectsOfType<BoxContainer>();
    }

    private void Update()
    {
        for(int i = 0; i < sceneBoxContainers.Length; ++i)
        {
            if(Magnitude(transform.position, sceneBoxContainers[i].transform.position) <= containerRadius)
            {
                nearBoxContainers.Add(sceneBoxContainers[i]);
            }
            else
            {
                nearBoxContainers.Remove(sceneBoxContainers[i]);
            }
        }

        foreach(BoxContainer container in nearBoxContainers)
        {
            for(int i = 0; i < container.cubes.Length; ++i)
            {
                // Only cubes still below 0 are moved; a cube lifted to exactly 0 is left there.
                if (container.cubes[i].position.y < 0)
                {
                    Vector3 cubePosition = container.cubes[i].position;
                    float mag = Magnitude(transform.position, cubePosition);
                    if (mag <= boxRadius)
                    {
                        float normalizedMag = mag / boxRadius;
                        // Cubic falloff. At the centre it gives 5.2 - 5 = 0.2, which is clamped to
                        // 0. At half of boxRadius, (1 - 0.125) * 5.2 - 5 = -0.45.
                        float height = (1 - (normalizedMag * normalizedMag * normalizedMag)) * roadHeightDelta - 5f;
                        if(height > 0)
                        {
                            height = 0;
                        }
                        cubePosition.y = height;
                    }
                    else
                    {
                        cubePosition.y = -5.5f;
                    }
                    container.cubes[i].position = cubePosition;
                }
            }

            // Side cubes are always recomputed, so they sink back to -5.5 once the object moves
            // away.
            for(int i = 0; i < container.sidesCubes.Length; ++i)
            {
                Vector3 cubePosition = container.sidesCubes[i].position;
                float mag = Magnitude(transform.position, cubePosition);
                if (mag <= sideRaius)
                {
                    float normalizedMag = mag / sideRaius;
                    // Same cubic shape with a fixed 5, so the peak is exactly 0 and no clamp is
                    // needed.
                    cubePosition.y = (1 - (normalizedMag * normalizedMag * normalizedMag)) * 5 - 5f;
                }
                else
                {
                    cubePosition.y = -5.5f;
                }
                container.sidesCubes[i].position = cubePosition;
            }
        }
        
    }

    /// <summary>
    /// Horizontal distance only; height differences are ignored.
    /// </summary>
    private float Magnitude(Vector3 a, Vector3 b)
    {
        return (new Vector3(a.x, 0, a.z) - new Vector3(b.x, 0, b.z)).magnitude;
    }
}

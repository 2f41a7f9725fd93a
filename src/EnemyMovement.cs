/*
 * Moves an enemy through a list of waypoint transforms at a fixed speed and pauses at each one for
 * startWaitTime seconds. Without loop it walks forward to the last spot and then back to the
 * first. With loop it jumps from the last spot back to spot 0. The target index and the direction
 * flag carry over between frames, and the pause timer only runs while the enemy is within 0.2
 * units of its target.
 */
using UnityEngine;


public class EnemyMovement : MonoBehaviour
{
    
    public bool loop;
    public float startWaitTime;
    private float waitTime;
    public float speed;
    public Transform[] moveSpots;
    private int spot;
    private bool changeDirection;
    void Start()
    {
        waitTime = startWaitTime;
        spot = 0;
    }

    
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, moveSpots[spot].position, speed*Time.deltaTime);
        // A spot counts as reached within 0.2 units, and the wait timer only counts down on frames
        // spent inside that radius.
        if (Vector3.Distance(transform.position,moveSpots[spot].position) <0.2f)
        {
            if (!loop)
            {
                if (waitTime<=0)
                {
                    if (!changeDirection)
                    {
                        // With three spots the index runs 0, 1, 2 and then reaches 3. That sets
                        // changeDirection, and the block below pulls the index back to 2 in the
                        // same pass, so it never indexes past the array.
                        spot += 1;
                        if (spot == moveSpots.Length) 
                        {
                        changeDirection = true;
                        }
                    }
                    if (changeDirection)
                    {
                        spot -= 1;
                        if (spot == 0) 
                        {
                        changeDirection = false;
                        } 
                    }
                    waitTime = startWaitTime;
               } 
              
                waitTime = waitTime - Time.deltaTime;
            }
                else
                    {
                        if (waitTime<=0)
                        {
                            if (!changeDirection)
                            {
                                spot += 1;
                                if (spot == moveSpots.Length) 
                                {
                                    changeDirection = true;
                                }
                            }
                            if (changeDirection)
                            {
                                // Loop mode wraps the index to 0 and clears the flag at once,
                                // which gives the order 0, 1, 2, 0, 1, 2 for three spots.
                                spot = 0;
                                if (spot == 0) 
                                {
                                    changeDirection = false;
                                } 
                            }
                            waitTime = startWaitTime;
                        }         
                        waitTime = waitTime - Time.deltaTime;
                    }
        }
    }
}

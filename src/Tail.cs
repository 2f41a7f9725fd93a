/*
 * Draws a trail with a LineRenderer. It adds the object's position whenever the object has moved
 * more than pointSpacing from the last recorded point.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Tail : MonoBehaviour
{
    public float pointSpacing = 0.1f;
    private List<Vector3> points;
    public LineRenderer line;

    public GameObject miniTail;

    // Start is called before the first frame update
    void Start()
    {
        points = new List<Vector3>();
        // Seeding one point means Update never calls Last on an empty list.
        SetPoint();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(points.Last(),transform.position)> pointSpacing)
        {
            SetPoint();
            // miniTail is shown only on frames that add a point.
            miniTail.SetActive(true);
        }
        else 
        {
            miniTail.SetActive(false);
        }
    }

    void SetPoint()
    {
        points.Add(transform.position);
        
        line.positionCount = points.Count;
        line.SetPosition(points.Count -1 , transform.position);
    }
}

// Stand-in for the Path Creator asset's PathFollower: follows a few waypoints instead of a bezier path.
using UnityEngine;

namespace PathCreation.Examples
{
    public class PathFollower : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float speed = 5;
        // GameManager1 gives and takes control; without it the follower stands still.
        public bool haveControl;
        float distanceTravelled;
        float length;

        // GameManager1.Awake clears maxValue, and its Start reads it: this runs between the two.
        void Start()
        {
            for (int i = 1; i < waypoints.Length; i++)
            {
                length += Vector3.Distance(waypoints[i - 1], waypoints[i]);
            }
            GameManager1.instance.maxValue = length;
            transform.position = waypoints[0];
        }

        /// <summary>
        /// Moves along the path at speed, facing the way it goes, and stops at the end.
        /// </summary>
        void Update()
        {
            if (!haveControl || distanceTravelled >= length)
            {
                return;
            }
            distanceTravelled = Mathf.Min(length, distanceTravelled + speed * Time.deltaTime);
            float along = distanceTravelled;
            int i = 1;
            while (i < waypoints.Length - 1 && along > Vector3.Distance(waypoints[i - 1], waypoints[i]))
            {
                along -= Vector3.Distance(waypoints[i - 1], waypoints[i]);
                i++;
            }
            Vector3 direction = (waypoints[i] - waypoints[i - 1]).normalized;
            transform.position = waypoints[i - 1] + direction * along;
            transform.forward = direction;
            GameManager1.instance.currentValue = distanceTravelled;
        }
    }
}

/*
 * Draws editor gizmos for an ordered waypoint list: a small solid and a large wire sphere at each
 * point, green lines between consecutive points, and a line closing the loop. Null entries are
 * skipped and break the path there.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();

    void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (!waypoints[i]) continue;

            Gizmos.color = new Color(0, 1, 1, 0.3f);

            Gizmos.DrawSphere(waypoints[i].transform.position, 2.0f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 20.0f);

            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
            {
                Gizmos.color = Color.green;

                if (i < waypoints.Count - 1)
                {
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }

                // The closing line needs at least three entries and is redrawn on each qualifying
                // pass; with four waypoints it is drawn at i = 0 and i = 1.
                if (i < waypoints.Count - 2 && waypoints[0] && waypoints[waypoints.Count - 1])
                {
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
                }
            }
        }
    }
}

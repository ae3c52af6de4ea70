/*
 * Drives an object back and forth across 21 scene waypoints. Each frame it interpolates along the
 * current leg by elapsed time. When a leg's time runs out, relod picks a random next waypoint that
 * is not the one the object just came from and has a clear raycast line from the object. The
 * indices oldWaypoint, currentWaypoint and oldpoint, plus lastWaypointSwitchTime, are the state
 * shared between Update and relod.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    public bool Next;
    public string TestS;

    public RaycastHit hit;
    public int[] pointTwoMin;

    private float lastWaypointSwitchTime;

    public int MinDis;

    public float[] TestF;

    /// <summary>
    /// Filled in Start; indices 0..20 match the scene objects named "point (1)" to "point (21)".
    /// </summary>
    public GameObject[] waypoints = new GameObject[21];

    public int currentWaypoint = 10;
    public int oldWaypoint = 9;
    public float speed = 1.0f;

    public int oldpoint = 1;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i <= 20; i++)
        {
            waypoints[i] = GameObject.Find("point (" + (i + 1 )+ ")");


        }
        // Start indices are drawn only from the first ten waypoints, since the upper bound of int
        // Random.Range is exclusive.
        oldWaypoint = Random.Range(0, 10);

        currentWaypoint = Random.Range(0, 10);

        oldpoint = Random.Range(0, 10);




        // Marks the start of the first leg; Update measures progress from here.
        lastWaypointSwitchTime = Time.time;



    }

    // Update is called once per frame
    void Update()
    {
        //to look 
        transform.LookAt(waypoints[currentWaypoint].transform.position);
        // Move the object animation    
        Vector3 startPosition = waypoints[oldWaypoint].transform.position;
        Vector3 endPosition = waypoints[currentWaypoint].transform.position;
        float pathLength = Vector3.Distance(startPosition, endPosition);
        float totalTimeForPath = pathLength / speed;
        // Seconds since the leg began; relod resets the base time so each leg restarts at zero.
        float currentTimeOnPath = Time.time - lastWaypointSwitchTime;
        // Lerp clamps t at 1, and the leg ends when its time is up, as rounding can keep the
        // position a hair off endPosition. A zero-length leg ends at once. A 10-unit leg at speed
        // 1 takes 10 s.
        gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, pathLength > 0 ? currentTimeOnPath / totalTimeForPath : 1);
        /// end move animation ..
        //to refresh path 
        if (currentTimeOnPath >= totalTimeForPath)
        {
            relod();
        }

    }


    /// <summary>
    /// Starts a new leg from the waypoint just reached. oldpoint keeps the leg's former start, so
    /// the object does not turn straight back.
    /// </summary>
    void relod()
    {
        oldpoint = oldWaypoint;
        oldWaypoint = currentWaypoint;
        currentWaypoint = 0;
        int blockedPicks = 0;
        do
        {
            // Draws 0..20, covering all 21 waypoints.
            currentWaypoint = Random.Range(0, 21);

            if (currentWaypoint != oldpoint)
            {
                // A pick is accepted only if the ray toward the waypoint, up to its full distance,
                // hits no collider.
                if (!Physics.Raycast(gameObject.transform.position, (waypoints[currentWaypoint].transform.position - transform.position) / 10, out hit, (waypoints[currentWaypoint].transform.position - transform.position).magnitude))
                {
                    break;
                }
                else
                {
                    blockedPicks++;
                    // After more than 200 blocked picks it stops searching and takes the waypoint
                    // after oldpoint, wrapping. For example, oldpoint 20 gives (20 + 1) % 21 = 0.
                    // That target skips the raycast test.
                    if (blockedPicks > 200)
                    {
                        currentWaypoint = (oldpoint + 1) % waypoints.Length;
                        break;
                    }
                }
            }

        }
        while (currentWaypoint == oldpoint || Physics.Raycast(gameObject.transform.position, (waypoints[currentWaypoint].transform.position - transform.position) / 10, out hit, (waypoints[currentWaypoint].transform.position - transform.position).magnitude));
        blockedPicks = 0;

        Next = false;
        MinDis = 0;
        // The new leg's clock starts now; Update's Lerp restarts at t = 0.
        lastWaypointSwitchTime = Time.time;

        transform.LookAt(waypoints[currentWaypoint].transform.position);
    }



}

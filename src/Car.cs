using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
    public int CarLogoVal;
    public int CarRankNo;
    private static int WAYPOINT_VALUE = 100;
    private static int LAP_VALUE = 10000;
    public int currentWaypoint;
    public int LapNo = 1;
    public Transform lastWaypoint;
    public string AllPlayersNames = string.Empty;
    public int cpt_waypoint;
    public int Min;
    public int Sec;
    public int MiliSec;
    private float MiliSecTime;
    public List<GameObject> WaypointsEmpty = new List<GameObject>();
    public bool GamePlayFlag = true;

    void Start()
    {
        // The start reference is child 0 of child 1 of the lap object for the current level, so
        // iLevelNo is 1-based and that hierarchy must exist before the first GetDistance call.
        lastWaypoint = PlaySceneController.Instance.LapLevelSelect[GlobalData.iLevelNo - 1].transform.GetChild(1).transform.GetChild(0).transform;
    }

    void FixedUpdate()
    {
        if (!GlobalData.iGamePause && GamePlayFlag)
        {
            // MiliSec counts sixtieths of a second. MiliSecTime keeps the fraction that a fixed step
            // leaves over, and a rollover carries what is past 60, so a second takes 60 of them.
            MiliSecTime += Time.fixedDeltaTime * 60;
            if (MiliSecTime >= 60)
            {
                MiliSecTime -= 60;
                MiliSec = 0;
                if (Sec >= 59)
                {
                    Sec = 0;
                    if (Min > 60)
                    {
                        Min = 0;
                    }
                    else
                    {
                        Min++;
                    }
                }
                else
                {
                    Sec++;
                }
            }
            else
            {
                MiliSec = (int)MiliSecTime;
            }
        }
    }

    //Initialize the waypoint counters of the car
    public void Initialize()
    {
        currentWaypoint = 0;
        cpt_waypoint = 0;
    }

    //Trigger with the waypoint to detect when the cars are checkpoints
    public void OnTriggerEnter(Collider other)
    {
        if (!GlobalData.iGamePause && GlobalData.isStart && GamePlayFlag)
        {
            if (other.gameObject.tag == "WaypointCollider")
            {
                // Colliders already in this list are ignored until the end waypoint clears it, so
                // touching the same waypoint again within a lap does not count.
                if (!WaypointsEmpty.Contains(other.gameObject))
                {
                    //Detect if the Car is on the right checkpoint: the next child of the waypoint container
                    if (other.transform.GetSiblingIndex() == cpt_waypoint % other.transform.parent.childCount)
                    {
                        //This car has reached the next waypoint, increment the currentWaypoint index
                        currentWaypoint++;
                        WaypointsEmpty.Add(other.gameObject);

                        lastWaypoint = other.transform;
                        cpt_waypoint++;

                        if (other.gameObject.name == "EndWaypointCollider")
                        {
                            // Clearing the list on the end collider lets the same waypoints count
                            // again on the next lap. currentWaypoint keeps growing across laps.
                            WaypointsEmpty.Clear();
                        }
                    }
                }
            }
        }
    }

    //Return the distance from the last waypoint plus the waypoint progress
    public float GetDistance()
    {
        //Get the distance from this car to the last waypoint it has reached
        float distanceToWaypoint = (transform.position - lastWaypoint.position).magnitude;

        //Calculate the total distance by using the currentWaypoint index (multiplying it by WAYPOINT_VALUE)
        //This will make it so the car that is at the next waypoint will always has a distance greater than the other car waiting for him
        float distance = distanceToWaypoint + (currentWaypoint * WAYPOINT_VALUE);

        return distance;
    }

    //It returns the position of the car
    //If the car has for example passed 1 more waypoint than all the other cars, it will be at the first place
    //It returns the position(rank) of the car
    public int GetCarPosition(List<Car> allCars)
    {
        //Get the distance of this car
        float distance = GetDistance();

        //Add 1 to the position since a car at the first place will still have other cars behind him
        int position = 1;

        //Here we will count how many cars are in front
        foreach (Car car in allCars)
        {
            //For each car, get its distance, if this distance is greater than this car then that car is ahead
            if (car.GetDistance() > distance)
            {
                //Increment the position, at the end of the loop it will be the right one
                position++;
            }
        }

        //We made our computation, return the position
        return position;
    }
}

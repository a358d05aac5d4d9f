using UnityEngine;

/// <summary>
/// The player's car: counts its waypoints for the live position, ends the race on the end waypoint
/// and puts the car back on its last waypoint.
/// </summary>
public class LewisHamilton : MonoBehaviour
{
    public static LewisHamilton Instance;
    public Car CarIn;

    void Start()
    {
        Instance = this;
    }

    public void OnResetCar()
    {
        transform.position = CarIn.lastWaypoint.position;
        transform.rotation = CarIn.lastWaypoint.rotation;
    }

    void OnTriggerEnter(Collider other)
    {
        if (CarIn.GamePlayFlag == true && GlobalData.iGamePause == false && GlobalData.isStart)
        {
            if (other.gameObject.tag == "WaypointCollider")
            {
                // The end collider finishes the player's race; PlaySceneController shows the results.
                if (other.gameObject.name == "EndWaypointCollider")
                {
                    CarIn.GamePlayFlag = false;
                    GlobalData.iGameOver = true;
                    GlobalData.isFinish = true;
                }
                else
                {
                    GlobalData.iLewisHamiltonNo++;
                }
            }
        }
    }
}

/*
 * Adjusts one AI car's top speed against the player and times it. While the race runs and is not
 * paused, the AI's maximum speed rises when the player has passed more waypoints and falls when
 * the player has passed fewer, staying between the car's base speed and 1000. Waypoint triggers
 * advance this driver's GlobalData counter until the end collider stops the car.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarioAndretti : MonoBehaviour
{
    public Car PlayerCar;
    public Car CarIn;

    int min;
    int sec;

    public int LapCounter;

    public RCC_AICarController RCC_AICarControllerIn;

    float MinSpeed;
    float MaxSpeed;

    public List<GameObject> AllColliders = new List<GameObject>();

    bool runTimer = true;

    void Start()
    {
        // The lower bound is the AI top speed for the selected car. iCarNo is read as 1-based, so
        // car 1 reads element 0.
        MinSpeed = FirstScene.Instance.OtherCarTopSpeed[GlobalData.iCarNo - 1];
        MaxSpeed = 1000f;
        LapCounter = 1;
    }

    void Update()
    {
        if (CarIn.GamePlayFlag == true && GlobalData.iGamePause == false && GlobalData.isStart)
        {
            // The cap moves by 200 per second, about 3.3 per frame at 60 fps, so climbing from 400
            // to 1000 takes 3 s. The clamps below run only when neither ramp applies, which trims
            // a one-frame overshoot on the next frame.
            if (PlayerCar.cpt_waypoint > CarIn.cpt_waypoint && RCC_AICarControllerIn.maximumSpeed < MaxSpeed)
            {
                RCC_AICarControllerIn.maximumSpeed += 200 * Time.deltaTime;
            }
            else if (PlayerCar.cpt_waypoint < CarIn.cpt_waypoint && RCC_AICarControllerIn.maximumSpeed > MinSpeed)
            {
                RCC_AICarControllerIn.maximumSpeed -= 200 * Time.deltaTime;
            }
            else if (RCC_AICarControllerIn.maximumSpeed > MaxSpeed)
            {
                RCC_AICarControllerIn.maximumSpeed = MaxSpeed;
            }
            else if (RCC_AICarControllerIn.maximumSpeed < MinSpeed)
            {
                RCC_AICarControllerIn.maximumSpeed = MinSpeed;
            }

            // Computed from the seconds accumulated before this frame's increment. For example,
            // 125.4 s gives min 2 and sec 5.
            min = (int)(GlobalData.iMarioAndrettiTime / 60);
            sec = (int)(GlobalData.iMarioAndrettiTime % 60);

            if (runTimer)
            {
                GlobalData.iMarioAndrettiTime += 1 * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Re-enables every list entry except element 0.
    /// </summary>
    private void ShowAllColliders()
    {
        for (int i = 1; i < AllColliders.Count; i++)
        {
            AllColliders[i].SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (CarIn.GamePlayFlag == true && GlobalData.iGamePause == false && GlobalData.isStart)
        {
            if (other.gameObject.tag == "WaypointCollider")
            {
                // The end collider stops the AI car. Every other waypoint trigger adds a lap, so
                // this counts triggers, not laps; the same count feeds the live position.
                if (other.gameObject.name == "EndWaypointCollider")
                {
                    RCC_AICarControllerIn.enabled = false;
                    CarIn.GamePlayFlag = false;
                }
                else
                {
                    LapCounter++;
                    GlobalData.iMarioAndrettiNo++;
                }
            }
        }
    }
}

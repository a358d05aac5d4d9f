// Stand-in for the car-physics plug-in's classes that the game sets (RCC_*): plain fields, no physics.
using UnityEngine;

public class RCC_Settings
{
    static RCC_Settings instance;

    public static RCC_Settings Instance
    {
        // Creates a plain object with every field false, unlike the plug-in, which loads its
        // settings asset.
        get { return instance ?? (instance = new RCC_Settings()); }
    }

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed;
    public bool engineSoundMuted;

    public void MuteEngineSound()
    {
        engineSoundMuted = true;
    }
}

public class RCC_AICarController : MonoBehaviour
{
    public float maximumSpeed;
    public RCC_AIWaypointsContainer waypointsContainer;
}

public class RCC_AIWaypointsContainer : MonoBehaviour
{
}

public class RCC_DashboardInputs : MonoBehaviour
{
    public RCC_CarControllerV3 currentCarController;
}

public class RCC_MobileButtons : MonoBehaviour
{
    public RCC_CarControllerV3[] carControllers = new RCC_CarControllerV3[1];
}

// Stand-in for the car controller package: no vehicle physics; it keeps the state that the scripts
// set and read.
using System;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool headLightsOn;
    public bool automaticGear = true;
    public bool difflock;
    public float engineTorque;
    public float maxspeed;
    public bool reverseGear;
    public int currentGear;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public float steerHelper;
    public float brake;
    public bool towOn;
    public bool towCoupled;
    public bool changingGear;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

/// <summary>
/// The dashboard button; a click raises CarDecouple.
/// </summary>
public class RCCUIDashboardButton : MonoBehaviour
{
    public event Action CarDecouple;

    public void OnClicked()
    {
        if (CarDecouple != null)
        {
            CarDecouple();
        }
    }
}

/*
 * Applies the engine and brake bonuses, and adds a fifth of the steering bonus to crane
 * sensitivity instead of setting steerHelper; SteerUpgrade 5 adds 0.1.
 */
using UnityEngine;
[RequireComponent(typeof(LoggingTruckManipulator))]
public class LoggingTruckModification : Modifications
{
    protected override void DoModification()
    {
        this.rcc.engineTorque += this.engineModification;
        this.rcc.brake += this.brakeModification;
        LoggingTruckManipulator loggingTruckManipulator = base.gameObject.GetComponent<LoggingTruckManipulator>();
        loggingTruckManipulator.sensitivity += this.steerModification/5;
    }
}

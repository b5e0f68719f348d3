/*
 * At Start, turns the current car's upgrade levels from PlayerData into bonuses and passes them to
 * DoModification, which subclasses may override; the default sets steerHelper and adds the engine
 * and brake bonuses.
 */
using UnityEngine;

[RequireComponent(typeof(RCCCarControllerV2))]
public abstract class Modifications : MonoBehaviour
{
    protected RCCCarControllerV2 rcc;
    protected float engineModification;
    protected float brakeModification;
    protected float steerModification;

    protected virtual void DoModification()
    {
        this.rcc.steerHelper = this.steerModification;
        this.rcc.engineTorque += this.engineModification;
        this.rcc.brake += this.brakeModification;
    }

    private void Start()
    {
        this.rcc = base.gameObject.GetComponent<RCCCarControllerV2>();
        this.steerModification = PlayerData.instance.playerCars[PlayerData.currentCar].SteerUpgrade / 10f;
        // Each upgrade level adds 5% of the base value, e.g. engineTorque 1000 at level 3 gives
        // +150.
        this.engineModification = this.rcc.engineTorque * PlayerData.instance.playerCars[PlayerData.currentCar].EngineUpgrade * 0.05f;
        this.brakeModification = this.rcc.brake * PlayerData.instance.playerCars[PlayerData.currentCar].BrakeUpgrade * 0.05f;
        this.DoModification();
    }
}

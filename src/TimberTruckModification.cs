/*
 * Applies upgrades by adding engine and brake bonuses to rcc and a fifth of the steering bonus to
 * manipulator sensitivity.
 */
using UnityEngine;

[RequireComponent (typeof (TimberTruckManipulator))]
public class TimberTruckModification : Modifications {
	protected override void DoModification () {
		rcc.engineTorque += engineModification;
		rcc.brake += brakeModification;
		TimberTruckManipulator manipulator = this.gameObject.GetComponent<TimberTruckManipulator> ();
		manipulator.sensitivity += steerModification / 5;
	}
}

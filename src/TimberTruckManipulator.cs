/*
 * Drives a hydraulic arm's joints from scrollbar input and resets them to fixed poses.
 * RotateTransform eases one joint's local X angle toward a limit picked by the scrollbar side, and
 * RotateManipulator does the same for unit2. Both set playSound when they move a joint, and
 * FixedUpdate clears it on each physics step. ReleaseAll and ReleaseUp snap the joints to preset
 * angles and then record them through CheckDefaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimberTruckManipulator : MonoBehaviour {

	public float sensitivity;
	public AudioSource hydSound;
	[Header ("UI Units")]
	public ManipulatorScrollbar unit1Scroll;
	public ManipulatorScrollbar unit2Scroll;
	public ManipulatorScrollbar unit3Scroll;
	public ManipulatorScrollbar unit4Scroll;
	[Header ("Transforms")]
	public Transform rotTransform;
	public Transform unit1;
	public Transform unit2;
	public Transform unit3;
	[Header ("Vehicle Hand")]
	public Transform unit4_top;
	public Transform unit4_bottom;

	float unit3rotY;
	float unit3rotX;
	float unit1def;
	float unit2def;
	public float minRotHand = 30.0f;
	public float maxRotHand = 30.0f;
	float unit4tdef;
	float unit4bdef;
	float rotTransformY;
	bool playSound;

	/// <summary>
	/// Records the current angles as defaults, so it must run after the joints are posed, as
	/// ReleaseAll and ReleaseUp do.
	/// </summary>
	void CheckDefaults () {
		unit3rotY = unit3.eulerAngles.y;
		unit3rotX = unit3.eulerAngles.x;
		unit1def = unit1.localEulerAngles.x;
		unit2def = unit2.localEulerAngles.x;
		unit4tdef = unit4_top.localEulerAngles.x;
		unit4bdef = unit4_bottom.localEulerAngles.x;
		rotTransformY = rotTransform.localEulerAngles.y;
	}

	public void ReleaseAll () {
		unit1.localEulerAngles = new Vector3(44.7f, 0f, 0f);
		unit2.localEulerAngles = new Vector3(123.5f, 0f, 0f);
		unit3.localEulerAngles = new Vector3(-153f, 0f, 0f);
		unit4_top.localEulerAngles = new Vector3(30f, 0f, 0f);
		unit4_bottom.localEulerAngles = new Vector3(-34f, 0f, 0f);
		CheckDefaults ();
	}
		
	public void ReleaseUp() {
		rotTransform.localRotation = Quaternion.identity;
		unit1.localEulerAngles = new Vector3(0f, 0f, 0f);
		unit2.localEulerAngles = new Vector3(0f, 0f, 0f);
		unit3.localEulerAngles = new Vector3(20.9f, 0f, 0f);
		unit4_top.localEulerAngles = new Vector3(30f, 0f, 0f);
		unit4_bottom.localEulerAngles = new Vector3(-4f, 0f, 0f);
		CheckDefaults ();
	}

	/// <summary>
	/// Starts one easing coroutine per joint, all running in parallel; unit3 is not among them.
	/// </summary>
	public void ReleaseSmoothAll () {
		StartCoroutine (ReleaseSmooth (unit4_top));
		StartCoroutine (ReleaseSmooth (unit4_bottom));
		StartCoroutine (ReleaseSmooth (unit2));
		StartCoroutine (ReleaseSmooth (unit1));
		StartCoroutine (ReleaseSmooth (rotTransform));
	}
		
	IEnumerator ReleaseSmooth (Transform unit) {
		float rotY = 0f;
		// This loops until the unit's local Y angle is within 1 degree of zero either way. Each step
		// eases the unit's own Y angle the short way round, and writes only the Y rotation, which
		// clears X and Z.
		while (Mathf.Abs (Mathf.DeltaAngle (unit.localEulerAngles.y, 0f)) > 1f) {
			// The lerp factor is Time.deltaTime, so each step covers that fraction of the
			// remaining angle: from 90 degrees with 0.02 one step gives 88.2.
			yield return new WaitForSeconds (0.02f);
			rotY = Mathf.LerpAngle (unit.localEulerAngles.y, 0f, Time.deltaTime);
			unit.transform.localRotation = Quaternion.Euler (0, rotY, 0);
		}
	}

	/// <summary>
	/// Maps each value into the -180 to 180 range before clamping, so 340 becomes -20 and, with
	/// limits -10 and 20, clamps to -10.
	/// </summary>
	float ClampAngle(float angle,float min,float max) { 
		angle = NormalizeAngle(angle); 
		if (angle > 180) { 
			angle -= 360; 
		} else if (angle < -180) { 
			angle += 360; 
		} 
		min = NormalizeAngle(min); 
		if (min > 180) { 
			min -= 360; 
		} else if (min < -180) { 
			min += 360; 
		} 
		max = NormalizeAngle(max); 
		if (max > 180) { 
			max -= 360; 
		} else if (max < -180) { 
			max += 360; 
		} return Mathf.Clamp(angle,min,max); 
		} 

	/// <summary>
	/// Adds or subtracts 360 until the value lies in 0 to 360: -30 becomes 330 and 725 becomes 5.
	/// </summary>
	protected float NormalizeAngle(float angle) { 
		while (angle > 360) 
			angle -= 360; 
		while (angle < 0) 
			angle += 360; 
		return angle; 
	} 

	void FixedUpdate () { 
		playSound = false;
	}

	/// <summary>
	/// Below 0.5 eases unit2 toward angle more degrees, otherwise fewer, by the fraction deltaTime
	/// times sensitivity: from 10 with angle 20, deltaTime 0.02 and sensitivity 5 it reaches 12.
	/// </summary>
	void RotateManipulator (float unit, int angle, float value) {
		float tempUnit;
		if (value < 0.5f) {
			tempUnit = Mathf.Lerp (unit2.transform.localEulerAngles.x, unit2.transform.localEulerAngles.x + angle, Time.deltaTime * sensitivity); 
		} else {
			tempUnit = Mathf.Lerp (unit2.transform.localEulerAngles.x, unit2.transform.localEulerAngles.x - angle, Time.deltaTime * sensitivity); 
		}

		float clamped = ClampAngle (unit2def, unit2def - angle, unit2def + angle);
		if (tempUnit != 0) {
			unit2.localRotation = Quaternion.Euler (tempUnit, unit2.localEulerAngles.y, unit2.localEulerAngles.z);
			playSound = true;
		}
	}

	void RotateTransform (float minRot, float maxRot, Transform unit, ManipulatorScrollbar scrollbar, bool invert = false) {
		float unitEulerAngles = 0;
		float val = scrollbar.value;

		if (invert) {
			val = 1 - val;
		}

		// A value of exactly 0.5 sets no target, so the zero result skips the write below.
		if (val < 0.5f) {
			// localEulerAngles.x reads 0 to 360, so a negative limit shows up as 360 plus it; this
			// test chooses between that wrapped target and the plain one.
			if (unit.transform.localEulerAngles.x > 360 + minRot) {
				unitEulerAngles = Mathf.Lerp (unit.transform.localEulerAngles.x, 360 + minRot, Time.deltaTime * sensitivity * 0.4f);
			} else {
				unitEulerAngles = Mathf.Lerp (unit.transform.localEulerAngles.x, minRot, Time.deltaTime * sensitivity);
			}
		} else if (val > 0.5f) {
			if (unit.transform.localEulerAngles.x > 360 + minRot) {
				unitEulerAngles = Mathf.Lerp (unit.transform.localEulerAngles.x, 360 + maxRot, Time.deltaTime * sensitivity);
			} else {
				unitEulerAngles = Mathf.Lerp (unit.transform.localEulerAngles.x, maxRot, Time.deltaTime * sensitivity * 0.4f);
			}
		}

		if (unitEulerAngles != 0) {
			// Caps each call at 0.12 degrees: from 350 toward 330 with factor 0.04 the lerp gives
			// 349.2, which is capped to 349.88.
			if (unitEulerAngles - unit.localEulerAngles.x > 0.12f)
				unitEulerAngles = unit.localEulerAngles.x + 0.12f;
			if (unitEulerAngles - unit.localEulerAngles.x < -0.12f)
				unitEulerAngles = unit.localEulerAngles.x - 0.12f;
			unit.localRotation = Quaternion.Euler (unitEulerAngles, unit.localEulerAngles.y, unit.localEulerAngles.z);
			playSound = true;
		}
	}
}

/*
 * Moves a jointed crane from player input every frame. Update yaws the base and unit3 from two
 * input axes. Three held scrollbars pitch unit1, unit2 and the two unit4 halves through
 * RotateTransform, within limits built from angles that CheckDefaults captured. Any joint that
 * moves sets playSound, which starts or stops the hydraulic sound at the end of Update. ReleaseAll
 * and ReleaseUp snap the joints to fixed poses and recapture those angles, and ReleaseSmoothAll
 * eases yaw back to zero over time.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LoggingTruckManipulator : MonoBehaviour
{
    public float sensitivity;
    public AudioSource hydSound;
    [Header("UI Units")]
    public Joystick rotateJoystick;
    public LoggingTruckManipulatorScrollbar unit1Scroll;
    public LoggingTruckManipulatorScrollbar unit2Scroll;
    public LoggingTruckManipulatorScrollbar unit3Scroll;
    public LoggingTruckManipulatorScrollbar unit4Scroll;
    [Header("Transforms")]
    public Transform rotTransform;
    public Transform unit1;
    public Transform unit2;
    public Transform unit3;
    public Transform unit4_top;
    public Transform unit4_bottom;
    /// <summary>
    /// World x and z angles that unit3 is forced back to each frame, so only its yaw is steered.
    /// </summary>
    private float unit3rotX;
    private float unit3rotZ;
    /// <summary>
    /// unit1's captured pitch plus 30, used as its upper limit, with a range 69.7 degrees wide
    /// below it.
    /// </summary>
    private float unit1def;
    private float unit2def;
    private float unit4tdef;
    private float unit4bdef;
    private bool playSound;

    private void CheckDefaults()
    {
        this.unit3rotZ = this.unit3.eulerAngles.z;
        this.unit3rotX = this.unit3.eulerAngles.x;
        this.unit1def = this.unit1.localEulerAngles.x + 30f;
        this.unit2def = this.unit2.localEulerAngles.x;
        this.unit4tdef = this.unit4_top.localEulerAngles.x;
        this.unit4bdef = this.unit4_bottom.localEulerAngles.x;
    }

    public void ReleaseAll()
    {
        this.rotTransform.localRotation = Quaternion.identity;
        this.unit1.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.unit2.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.unit3.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.unit4_top.localEulerAngles = new Vector3(30f, 0f, 0f);
        this.unit4_bottom.localEulerAngles = new Vector3(-34f, 0f, 0f);
        // Recapturing after the snap makes the new pose the base for every pitch limit and for
        // unit3's locked angles.
        this.CheckDefaults();
    }

    public void ReleaseUp()
    {
        this.rotTransform.localRotation = Quaternion.identity;
        this.unit1.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.unit2.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.unit3.localEulerAngles = new Vector3(20.9f, 0f, 0f);
        this.unit4_top.localEulerAngles = new Vector3(30f, 0f, 0f);
        this.unit4_bottom.localEulerAngles = new Vector3(-4f, 0f, 0f);
        this.CheckDefaults();
    }

    /// <summary>
    /// Each tick eases the unit's own yaw toward zero the short way round, and sets the unit's
    /// rotation to that yaw alone.
    /// </summary>
    private IEnumerator ReleaseSmooth(Transform unit)
    {
	float _rotY = 0f;
	// Loops while the unit's y angle differs from 0 by more than 1 degree either way.
	while (Mathf.Abs(Mathf.DeltaAngle(unit.localEulerAngles.y, 0f))>1f){
		yield return new WaitForSeconds(0.02f);
		// Each step closes deltaTime of the remaining gap; at deltaTime 0.02 a yaw of 90 becomes
		// 88.2.
		_rotY = Mathf.LerpAngle(unit.localEulerAngles.y, 0f , Time.deltaTime);
		unit.localRotation = Quaternion.Euler(0f, _rotY,0f);
	}
	yield break;
    }

    public void ReleaseSmoothAll()
    {
        // The five coroutines run side by side, and each ends on its own once its unit is within 1
        // degree; unit3 is not among them.
        base.StartCoroutine(ReleaseSmooth(unit4_top));
        base.StartCoroutine(ReleaseSmooth(unit4_bottom));
        base.StartCoroutine(ReleaseSmooth(unit2));
        base.StartCoroutine(ReleaseSmooth(unit1));
        base.StartCoroutine(ReleaseSmooth(rotTransform));
    }

    private void Start()
    {
        this.CheckDefaults();
    }

    private void Update()
    {
        // A near-zero time scale leaves every joint and the sound as they are.
        if (Time.timeScale < 0.05f)
        {
            return;
        }
        playSound = false;
        float axis = CrossPlatformInputManager.GetAxis("RotationStickHor3");
        float axis2 = CrossPlatformInputManager.GetAxis("RotationStickVer3");
        float newRot = 0f;
        if (axis > 0f)
        {
            // Only the sign of the stick matters: each frame moves 30 times deltaTime degrees,
            // e.g. 0.6 at deltaTime 0.02.
            newRot = Mathf.Lerp(rotTransform.transform.localEulerAngles.y, rotTransform.transform.localEulerAngles.y + 30f, Time.deltaTime);
        }
        if (axis < 0f)
        {
            newRot = Mathf.Lerp(rotTransform.transform.localEulerAngles.y, rotTransform.transform.localEulerAngles.y - 30f, Time.deltaTime);
        }
        if (newRot != 0f)
        {
            rotTransform.transform.localRotation = Quaternion.Euler(0f, newRot, 0f);
            playSound = true;
        }
        axis = CrossPlatformInputManager.GetAxis("RotationHandHor3");
        axis2 = CrossPlatformInputManager.GetAxis("RotationHandVer3");
        newRot = 0f;
        if (axis > 0f)
        {
            newRot = Mathf.Lerp(unit3.transform.localEulerAngles.y, unit3.transform.localEulerAngles.y + 30f, Time.deltaTime);
        }
        if (axis < 0f)
        {
            newRot = Mathf.Lerp(unit3.transform.localEulerAngles.y, unit3.transform.localEulerAngles.y - 30f, Time.deltaTime);
        }
        if (newRot != 0f)
        {
            unit3.transform.localRotation = Quaternion.Euler(unit3.transform.localEulerAngles.x, newRot, 0f);
            playSound = true;
        }
        // Reapplying the world angles after the yaw change keeps tilt from the parents from
        // carrying into unit3.
        if (unit3.eulerAngles.x != this.unit3rotX)
        {
            unit3.eulerAngles = new Vector3(this.unit3rotX, unit3.eulerAngles.y, unit3.eulerAngles.z);
        }
        if (unit3.eulerAngles.z != this.unit3rotZ)
        {
            unit3.eulerAngles = new Vector3(unit3.eulerAngles.x, unit3.eulerAngles.y, this.unit3rotZ);
        }
        if (unit1Scroll.pressed)
        {
            RotateTransform(this.unit1def - 69.7f, this.unit1def, unit1, unit1Scroll);
        }
        if (unit2Scroll.pressed)
        {
            // localEulerAngles.y lies between 0 and 360, so a yaw from 0 up to 90 takes the plain
            // range and any other yaw takes the inverted range starting at unit2def.
            if (Mathf.Abs(unit2.localEulerAngles.y) < 90f)
            {
                RotateTransform(-60f, 123.5f, unit2, unit2Scroll);
            }
            else
            {
                RotateTransform(unit2def, unit2def + 183.5f, unit2, unit2Scroll, true);
            }
        }
        if (this.unit4Scroll.pressed)
        {
            // One slider drives both halves in opposite directions. Below the middle, the top
            // heads 30 below its captured angle and the bottom 30 above; above the middle, both
            // return to their captured angles.
            RotateTransform(this.unit4tdef - 30f, this.unit4tdef, unit4_top, unit4Scroll);
            RotateTransform(this.unit4bdef, this.unit4bdef + 30f, unit4_bottom, unit4Scroll, true);
        }
        // Play restarts only when the sound is not already playing, and the first frame with no
        // movement stops it.
        if (playSound)
        {
            if (!hydSound.isPlaying)
            {
                hydSound.Play();
            }
        }
        else
        {
            hydSound.Stop();
        }
    }

    /// <summary>
    /// Lerps the unit's local x toward minRot when the slider is below 0.5 and toward maxRot above
    /// it, moving deltaTime times sensitivity of the gap per frame; invert swaps the directions.
    /// </summary>
    private void RotateTransform(float minRot, float maxRot, Transform unit, LoggingTruckManipulatorScrollbar scrollbar, bool invert = false)
    {
        float _rotX = 0f;
        float _value = scrollbar.value;
        if (invert)
        {
            _value = 1f - _value;
        }
        if (_value < 0.5f)
        {
            // localEulerAngles.x reads 0 to 360, so an angle past 360 + minRot is on the wrapped
            // side and the targets gain 360; e.g. minRot -60 and x 350 aim at 300 instead of -60.
            if (unit.transform.localEulerAngles.x > 360f + minRot)
            {
                _rotX = Mathf.Lerp(unit.transform.localEulerAngles.x, 360f + minRot, Time.deltaTime * sensitivity);
            }
            else
            {
                _rotX = Mathf.Lerp(unit.transform.localEulerAngles.x, minRot, Time.deltaTime * sensitivity);
            }
        }
        else if (_value > 0.5f)
        {
            if (unit.transform.localEulerAngles.x > 360f + minRot)
            {
                _rotX = Mathf.Lerp(unit.transform.localEulerAngles.x, 360f + maxRot, Time.deltaTime * sensitivity);
            }
            else
            {
                _rotX = Mathf.Lerp(unit.transform.localEulerAngles.x, maxRot, Time.deltaTime * sensitivity);
            }
        }
        if (_rotX != 0f)
        {
            unit.transform.localRotation = Quaternion.Euler(_rotX, unit.transform.localEulerAngles.y, unit.transform.localEulerAngles.z);
            playSound = true;
        }
    }
}

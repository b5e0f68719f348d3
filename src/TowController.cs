/*
 * Couples a car found between the tow tips to this vehicle with a configurable joint, keeps the
 * attach button in step, and takes time off the timer on hard crashes. Update first drops a joint
 * whose coupling has ended, then, when both tips report the same car, offers ATTACH and builds the
 * joint after a click. SetUpJoint shapes the joint by the target's rigidbody name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TowController : MonoBehaviour {

	const string ATTACH = "ATTACH";
	const string DETACH = "DETACH";

	public float uralX;
	public float uralY = 4.0f;
	public float uralZ = 9.0f;
	public GameObject carHand;
	public Button attachCar;
	public Tow towTipRight;
	public Tow towTipLeft;
	[SerializeField]
	private Collider towCollider;
	[SerializeField]
	private GameObject towObject;
	[SerializeField]
	private Timer timer;
    public Action<string> CarCoupled;
    public Action CarDecoupled;
	public CarEvacuation car;
	private ConfigurableJoint joint1;
	private ConfigurableJoint joint2;
	private RCCCarControllerV2 rcc;
	private RCCUIDashboardButton towButton;
	private float damageTimer;
	private float cullDownTimer;
	private Text attachCarText;
	private bool canAttach;
	
	void Start()
	{
		// These starting values let an attach or a crash penalty happen once the timers pass 3 and
		// 5 seconds.
		damageTimer = 5f;
		cullDownTimer = 3f;

		attachCarText = attachCar.GetComponentInChildren<Text>();

		towButton = towObject.GetComponent<RCCUIDashboardButton>();
        // Relays the dashboard button's decouple event to CarDecoupled subscribers, if any.
        towButton.CarDecouple += () => 
        {
            if (CarDecoupled != null)
                CarDecoupled();
        };

		rcc = this.gameObject.GetComponent<RCCCarControllerV2> ();
	}

	/// <summary>
	/// Opens a one-second window in which Update may attach; CantBeAttached or a successful attach
	/// closes it.
	/// </summary>
	public void ClickedAttach()
	{
		canAttach = true;
		Invoke("CantBeAttached",  1f);
	}

	void CantBeAttached()
	{
		canAttach = false;
	}

	void Update () {

		damageTimer += Time.deltaTime;
		cullDownTimer += Time.deltaTime;

		// Since && binds before ||, the joint is dropped when tow is off, when it has lost its
		// body, or when tow is on but not coupled; resetting cullDownTimer makes the next attach
		// wait over 3 seconds.
		if (!rcc.towOn && joint1 || (joint1 && joint1.connectedBody == null) ||(rcc.towOn && !rcc.towCoupled && joint1)) {

			if (car != null) 
				car = null;

			if (joint1 != null) 
				Destroy (joint1);

            cullDownTimer = 0f;

            rcc.towCoupled = false;

            return;
		}

		// Attach is offered only when both tips report the same car and no body is connected;
		// otherwise the button shows DETACH while coupled and is disabled when not.
		if (towTipLeft.carToEvacuate != null && towTipRight.carToEvacuate != null) {
			
			if ( (joint1 == null || joint1.connectedBody == null) && towTipLeft.carToEvacuate == towTipRight.carToEvacuate) {

				attachCar.interactable = true;
				attachCarText.text = ATTACH;

				if (cullDownTimer > 3f && canAttach ) {
					
					canAttach = false;

                    rcc.towCoupled = true;
					Debug.Log ("сцепить");
					// A joint left with no body is reused rather than adding a second one.
					if (joint1 == null)
						joint1 = carHand.AddComponent<ConfigurableJoint> ();
					
					SetUpJoint (joint1);
				
					car = towTipLeft.carToEvacuate.GetComponent<CarEvacuation> ();

                    CarCoupled(towTipLeft.carToEvacuate.name);
				}

			} else {
				if (rcc.towCoupled) {
					attachCar.interactable = true;
					attachCarText.text = DETACH;
				}

				else {
					attachCar.interactable = false;
					attachCarText.text = ATTACH;
				}
			}

		} else {
			if (rcc.towCoupled) {
				attachCar.interactable = true;
				attachCarText.text = DETACH;
			}

			else {
				attachCar.interactable = false;
				attachCarText.text = ATTACH;
			}
		}
	}


	/// <summary>
	/// Locks linear motion and frees rotation around a fixed anchor. A rigidbody named FullUral, or
	/// one whose name contains HarvesterTo, gets its own anchor, limited vertical travel with
	/// spring 50 and damper 5, pitch within ±60 degrees and roll within 5.
	/// </summary>
	void SetUpJoint(ConfigurableJoint joint){

		joint.xMotion = ConfigurableJointMotion.Locked;
		joint.yMotion = ConfigurableJointMotion.Locked;
		joint.zMotion = ConfigurableJointMotion.Locked;
		joint.angularXMotion = ConfigurableJointMotion.Free;
		joint.angularYMotion = ConfigurableJointMotion.Free;
		joint.angularZMotion = ConfigurableJointMotion.Free;
		joint.axis = Vector3.right;
		joint.autoConfigureConnectedAnchor = false;
		joint.connectedAnchor = new Vector3 (0.993f, 3.40000f, 7.2f);
		joint.secondaryAxis = Vector3.up;

		if (towTipLeft.carToEvacuate.GetComponent<Rigidbody> ().name == "FullUral") {

			joint.connectedAnchor = new Vector3 (0f, 0f, 8.96f);
			joint.anchor = new Vector3 (0f, -1.99f, 0f);
			joint.yMotion = ConfigurableJointMotion.Limited;
			joint.angularXMotion = ConfigurableJointMotion.Limited;
			joint.angularZMotion = ConfigurableJointMotion.Limited;
			joint.yDrive = new JointDrive () {
				positionSpring = 50f,
				positionDamper = 5f
			};
			joint.lowAngularXLimit = new SoftJointLimit () {
				limit = -60f
			};
			joint.highAngularXLimit = new SoftJointLimit () {
				limit = 60f
			};
			joint.angularZLimit = new SoftJointLimit () {
				limit = 5f
			};
			joint.enablePreprocessing = false;

		} else if (towTipLeft.carToEvacuate.GetComponent<Rigidbody> ().name.Contains("HarvesterTo")) {

			joint.connectedAnchor = new Vector3 (0f, 2.34f , 8.2f);
			joint.yMotion = ConfigurableJointMotion.Limited;
			joint.angularXMotion = ConfigurableJointMotion.Limited;
			joint.angularZMotion = ConfigurableJointMotion.Limited;
			joint.yDrive = new JointDrive () {
				positionSpring = 50f,
				positionDamper = 5f
			};
			joint.lowAngularXLimit = new SoftJointLimit () {
				limit = -60f
			};
			joint.highAngularXLimit = new SoftJointLimit () {
				limit = 60f
			};
			joint.angularZLimit = new SoftJointLimit () {
				limit = 5f
			};
			joint.enablePreprocessing = false;

		} 
		
		Debug.Log (towTipLeft.carToEvacuate.GetComponent<Rigidbody> ().name);

		joint.connectedBody = towTipLeft.carToEvacuate.GetComponent<Rigidbody>();
		// Non-kinematic, so physics moves the towed car through the joint.
		joint.connectedBody.isKinematic = false;
	}


	void OnCollisionEnter(Collision collision)
	{
		// Relative speeds under 7 are ignored, and damageTimer allows at most one penalty every 5
		// seconds.
		if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < 7)
			return;	
		if (damageTimer > 5) {

			damageTimer = 0;
			Debug.Log ("Boom");
			if (timer.timerActive) {
				// Removes 30 seconds without going below zero: 45 leaves 15, 20 leaves 0.
				if (timer.residualTime > 30) {
					timer.residualTime -= 30;
				} else {
					timer.residualTime = 0;
				}

				GameManager.instance.Popup ("-30 sec");
			}
		}
	}
}

/*
 * Lets a button toggle the tow vehicle between the automatic gearbox and manual reverse, showing
 * the choice on a scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowGear : MonoBehaviour {

	public Scrollbar gearBoxScrollbar;
	public Button gearBoxButton;

	private RCCCarControllerV2 rcc;

	// Use this for initialization
	void Start () {
		rcc = GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2> ();
		// Clearing existing listeners leaves this toggle as the button's only handler.
		gearBoxButton.onClick.RemoveAllListeners ();

		gearBoxButton.onClick.AddListener (() => {

			// The toggle works only below gear 2; a value of 0.4 rounds to 0 and flips to 1.
			if (rcc.currentGear < 2) {
				gearBoxScrollbar.value = Mathf.RoundToInt (gearBoxScrollbar.value) == 0 ? 1 : 0;
				ChangeGear (gearBoxScrollbar.value);
			}

		});
	}

	/// <summary>
	/// A rounded 0 turns automatic on; 1 turns it off and selects reverse in gear 1.
	/// </summary>
	void ChangeGear(float val){

		int gearVal = Mathf.RoundToInt (val);

		// If Gearbox scroll value is zero, Automatic Gearbox will be active.
		if (gearVal == 0) {
			gearBoxScrollbar.value = 0f;
			rcc.changingGear = false;
			rcc.automaticGear = true;
			rcc.reverseGear = false;

		} else {
			gearBoxScrollbar.value = 1f;
			rcc.changingGear = false;
			rcc.automaticGear = false;
			rcc.currentGear = 1;
			rcc.reverseGear = true;
		}

	}

}

using UnityEngine;

/// <summary>
/// A car that the tow truck can take; block is on while this car is the coupled one.
/// </summary>
public class CarEvacuation : MonoBehaviour
{
    private TowController tow;
    private bool coupled;

    /// <summary>
    /// Off once the dashboard decouples the car, or once TowController tears the hitch down and
    /// lets go of it.
    /// </summary>
    public bool block
    {
        get { return coupled && tow.car == this; }
    }

    void Start()
    {
        tow = FindObjectOfType<TowController>();
        // Levels without a tow truck have nothing to listen to.
        if (tow == null)
        {
            return;
        }
        tow.CarCoupled += carName => coupled = carName == gameObject.name;
        tow.CarDecoupled += () => coupled = false;
    }
}

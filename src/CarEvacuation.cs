using UnityEngine;

/// <summary>
/// A car that the tow truck can take; block is on while this car is the coupled one.
/// </summary>
public class CarEvacuation : MonoBehaviour
{
    public bool block;

    void Start()
    {
        TowController tow = FindObjectOfType<TowController>();
        // Levels without a tow truck have nothing to listen to.
        if (tow == null)
        {
            return;
        }
        tow.CarCoupled += carName => block = carName == gameObject.name;
        tow.CarDecoupled += () => block = false;
    }
}

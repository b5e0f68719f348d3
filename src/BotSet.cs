/*
 * Pairs a ground layer, taken from a sample object, with spawnable pool keys.
 */
using UnityEngine;

[System.Serializable]
public class BotSet 
{
    public GameObject objectWithAllowedLayer;
    public string[] keys;
    public int density;
}

/*
 * Cycles a car's lights from OFF to NEAR to FAR and back to OFF, one step per ChangeLight call,
 * setting the matching icon and each light's range, intensity and flare. OnEnable sets FAR and
 * then steps, so the lights always start OFF. Every entry in lights needs a LensFlare component.
 */
using UnityEngine;

public class HeadLights : MonoBehaviour
{
    public Light[] lights;
    public GameObject lightOff;
    public GameObject lightNear;
    public GameObject lightFar;
    public LightStates lightState;

    public enum LightStates
    {
        OFF,
        NEAR,
        FAR
    }
    private void OnEnable()
    {
        lightState = LightStates.FAR;
        ChangeLight();   
    }

    public void ChangeLight()
    {      
        if (lightState == LightStates.OFF)
        {
            lightState = LightStates.NEAR;

            ShowSprite(lightNear);
            foreach (var light in lights)
            {
                // Near beam is range 30, intensity 3 and flare 0.4; far beam is 50, 8 and 0.6.
                light.range = 30f;
                light.intensity = 3f;
                light.GetComponent<LensFlare>().brightness = 0.4f;
                light.enabled = true;
                light.GetComponent<LensFlare>().enabled = true;
            }
        }
        else if (lightState == LightStates.NEAR)
        {
            lightState = LightStates.FAR;

            ShowSprite(lightFar);
            foreach (var light in lights)
            {
                light.range = 50f;
                light.intensity = 8f;
                light.GetComponent<LensFlare>().brightness = 0.6f;
                light.enabled = true;
                light.GetComponent<LensFlare>().enabled = true;
            }
        }
        else if (lightState == LightStates.FAR)
        {
            lightState = LightStates.OFF;

            ShowSprite(lightOff);
            foreach (var light in lights)
            {
                light.enabled = false;
                light.GetComponent<LensFlare>().enabled = false;
            }
        }
    }

    void ShowSprite(GameObject spriteGO) {
        // Hides all three icons before showing one, so exactly one is visible.
        lightOff.SetActive(false);
        lightNear.SetActive(false);
        lightFar.SetActive(false);

        spriteGO.SetActive(true);
    }
}

/*
 * Polls twice a second until the particle system and its children finish, then deactivates or
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;

    void OnEnable() {
        // Started from OnEnable, so a deactivated effect that is enabled again is watched again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive(){

        while(true){
		
            // The first check comes only after half a second.
            yield return new WaitForSeconds(0.5f);
            if (!this.GetComponent<ParticleSystem> ().IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
    
}

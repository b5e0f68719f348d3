/*
 * Ends the game when this object hits a collider named Terrain, shows the lost-log message and
 * hides the line of every Rope.
 */
using UnityEngine;

public class Log : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "Terrain")
        {
            GameManager.instance.GameOver();
            GameManager.instance.lostLogMessage.SetActive(true);
            foreach (Rope r in GameObject.FindObjectsOfType<Rope>())
            {
                r.lr.enabled = false;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Scirpt cahches onenter timer zone and takes lose response
/// </summary>
public class GameOver : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "Player" end the game.
        if (other.gameObject.tag == "Player")
        {
            GameManager.instance.GameOver();
        }
    }
}

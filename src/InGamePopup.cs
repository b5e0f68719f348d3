/*
 * Shows floating text taken from MonoPull. Show places it, sets the color and text, and starts
 * cr_Flash. Each frame, cr_Flash faces the text toward the camera, moves it up by speed and fades
 * it over the last fade_time seconds. It then returns the popup to the pool under "Popup".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGamePopup : MonoBehaviour
{
    public TextMesh text;

    /// <summary>
    /// Show time.
    /// </summary>
    public float TTL;

    /// <summary>
    /// 0 - no speed.
    /// </summary>
    public float speed;
    
    public float fade_time = 1;

    Color color;

    float special_ttl;

    public void Show(Vector3 point, Color col, string val, float ttl = 0)
    {
        gameObject.SetActive(true);

        transform.position = point;
        text.color = col;
        text.text = val;
        color = col;

        // A ttl of 0 means use the TTL set in the inspector.
        special_ttl = (ttl != 0) ? ttl : TTL;

        StartCoroutine("cr_Flash");

        text.GetComponent<Renderer>().sortingOrder = 10;
    }

    IEnumerator cr_Flash()
    {
        float t = 0;

        Color col = color;
        while (t < special_ttl)
        {
            // Yields first, so the popup shows at full color for one frame before moving.
            yield return null;

            // Camera.main needs a camera tagged MainCamera. The half turn about Y, with pitch and
            // roll dropped, keeps the text upright and facing the view.
            transform.LookAt(Camera.main.transform);
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y + 180, 0);

            // Scaled time: while timeScale is 0, the popup freezes and stays until time resumes.
            t += Time.deltaTime;

            transform.Translate(0, speed * Time.deltaTime, 0);

            // For example, with ttl 2 and fade 1, the alpha is 1 until t = 1 and 0.5 at t = 1.5.
            col.a = (t >= special_ttl - fade_time) ? (special_ttl - t) / fade_time : 1;
            text.color = col;
        }

        MonoPull.Instance.Return(gameObject, "Popup");
    }
}

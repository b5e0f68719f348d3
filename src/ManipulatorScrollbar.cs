/*
 * Tracks whether the pointer holds a UI Scrollbar and copies its value only during that hold.
 * Awake, OnEnable, OnDisable and pointer release all recenter both the scrollbar and value at 0.5.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ManipulatorScrollbar : MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IPointerDownHandler
{
    public bool pressed;
    public float value = 0.5f;

    private void Awake()
    {
        base.GetComponent<Scrollbar>().value = 0.5f;
        this.value = 0.5f;
        this.pressed = false;
    }

    private void OnDisable()
    {
        base.GetComponent<Scrollbar>().value = 0.5f;
        this.value = 0.5f;
        this.pressed = false;
    }

    private void OnEnable()
    {
        base.GetComponent<Scrollbar>().value = 0.5f;
        this.value = 0.5f;
        this.pressed = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.pressed = false;
        base.GetComponent<Scrollbar>().value = 0.5f;
        this.value = 0.5f;
    }

    private void Update()
    {
        // Outside a hold, value stays at 0.5 even if the scrollbar is moved some other way.
        if (this.pressed)
        {
            this.value = base.GetComponent<Scrollbar>().value;
        }
    }
}

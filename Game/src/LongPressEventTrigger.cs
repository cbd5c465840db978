using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A press-and-hold control: onLongPress is called every frame while it is held.
/// </summary>
public class LongPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Action onLongPress;
    private bool pressed;

    public bool isPressed
    {
        get { return pressed; }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }

    void OnDisable()
    {
        pressed = false;
    }

    void Update()
    {
        if (pressed && onLongPress != null)
        {
            onLongPress();
        }
    }
}

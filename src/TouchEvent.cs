/*
 * Turns mouse button 0 into touch began, moved and ended callbacks. Each callback gets every 2D
 * collider under the pointer, along with the pointer's screen and world positions. touchUpdate
 * must be polled once a frame, as GameScene's Update does, and each call fires at most one
 * callback. After setEnabled(false) it does nothing, so touches are dropped, not queued.
 */
using UnityEngine;
using System;

public class TouchEvent
{
    Action<RaycastHit2D[], TouchPosition> touchBegan;
    Action<RaycastHit2D[], TouchPosition> touchMoved;
    Action<RaycastHit2D[], TouchPosition> touchEnded;

    bool touchEnabled = true;

    public void setTouchBegan(Action<RaycastHit2D[], TouchPosition> callback)
    {
        touchBegan = callback;
    }

    public void setTouchMoved(Action<RaycastHit2D[], TouchPosition> callback)
    {
        touchMoved = callback;
    }

    public void setTouchEnded(Action<RaycastHit2D[], TouchPosition> callback)
    {
        touchEnded = callback;
    }

    public void setEnabled(bool enabled)
    {
        touchEnabled = enabled;
    }

    // Hands on the colliders under the touch of mouse button 0.
    public void touchUpdate()
    {
        if (touchEnabled == false)
        {
            return;
        }

        TouchPosition touch = new TouchPosition();
        touch.screenPosition = Input.mousePosition;
        touch.worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // With a zero direction, RaycastAll is a point test that returns the colliders at that
        // world point.
        RaycastHit2D[] hits = Physics2D.RaycastAll(touch.worldPosition, Vector2.zero);

        if (Input.GetMouseButtonDown(0))
        {
            touchBegan(hits, touch);
        }
        else if (Input.GetMouseButton(0))
        {
            touchMoved(hits, touch);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touchEnded(hits, touch);
        }
    }
}

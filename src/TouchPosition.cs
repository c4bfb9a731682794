/*
 * The pointer's place on screen and in the world for one touch event.
 */
using UnityEngine;

public class TouchPosition
{
    public Vector3 screenPosition;
    public Vector3 worldPosition;
}

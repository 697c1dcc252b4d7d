/*
 * Pans, rotates and zooms an orthographic camera from touch input. oldTouchPositions keeps last
 * frame's one or two touches, with null meaning none, and each frame compares the new touches
 * against them. One finger drags the view; two fingers pan with their midpoint, twist the view
 * around its axis and pinch to change orthographicSize. A change in finger count resets the stored
 * positions, so the first frame of a gesture only records positions.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour {
    Vector2 oldTouchVector;
    float oldTouchDistance;
    /// <summary>
    /// Index 0 set with index 1 null means a one-finger drag is under way; both set means a
    /// two-finger gesture.
    /// </summary>
    Vector2?[] oldTouchPositions = { null, null };
    
    void Update()
    {


        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        else if (Input.touchCount == 1)
        {
            // A new drag starts when there is no previous touch or when the gesture drops from two
            // fingers to one, which keeps the view from jumping.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = Input.GetTouch(0).position;
                // orthographicSize is half the view height, so a pixel covers 2×size/pixelHeight
                // world units. With size 5 and 1000 px, a 100 px drag moves the camera 1 unit
                // against the finger, so the scene follows it.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f));
                oldTouchPositions[0] = newTouchPosition;
            }
        }
        else
        {
           
            if (oldTouchPositions[1] == null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }
            else
            {
                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

                Vector2[] newTouchPositions = {
                                                Input.GetTouch(0).position,
                                                Input.GetTouch(1).position
                                              };
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;

         

                // (p0+p1−screen) is twice the midpoint's offset from the screen centre, so this
                // shifts the camera by that offset in world units. Rotation and zoom then happen
                // about the old midpoint, and the later subtraction puts that world point under
                // the new midpoint.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));
                // The cross product divided by both lengths is the sine of the twist angle; the
                // clamp keeps Asin within its domain despite rounding, and dividing by Deg2Rad
                // converts radians to degrees.
                transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.Deg2Rad));
                // Fingers spreading from 200 to 400 px halve the size, which zooms in by a factor
                // of 2.
                GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;

                transform.position -= transform.TransformDirection((Vector3)((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));

                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }
}

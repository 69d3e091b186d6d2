/*
 * Lets the player drag this object with the mouse while keeping the grab offset between cursor and
 * object, and accepts a new position only when it falls strictly inside x from -5 to 5 and y from
 * -3 to 5.
 */
using UnityEngine;
using Prime31;

[RequireComponent(typeof(BoxCollider))]

public class DragObject : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        // Out-of-range positions are dropped, so the object stays at its last valid spot; for
        // example, a drag to x = 5.0 leaves it where it was.
        if (curPosition.x <5 && curPosition.x >-5 &&curPosition.y<5 && curPosition.y >-3)
        {
            transform.position = curPosition;
        }
    }
}

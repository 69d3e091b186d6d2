/*
 * Drives one drag-and-drop step in which the tool is pulled onto a target marker. A press records
 * the grab offset, shows the pointer marker, pauses the ScaleTo component and tilts the tool 60
 * degrees. Each drag frame moves the tool with the mouse and tests its box collider against the
 * pointer's. On overlap it hides Clock and pointer, shows Pipe and Baloons, restarts the star
 * effect, slides Next to x 2.44 and destroys itself. A release without a hit tweens the tool back
 * to its resting spot.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragNeckPipe : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject pointer;
    public GameObject Clock;
    public GameObject Pipe;
    public GameObject Baloons;
    public GameObject Next;
    public GameObject StarParticles;
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset is the tool position minus the mouse's world point at z 0. OnMouseDrag adds
        // it back so the grabbed point stays under the cursor instead of the tool jumping to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        pointer.SetActive(true);
        this.gameObject.GetComponent<ScaleTo>().enabled = false;
        this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 60f);
    }
    void OnMouseUp()
    {
        iTween.MoveTo(this.gameObject, new Vector3(0f, -4.17f, 0f), .2f);
        this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        pointer.SetActive(false);
        this.gameObject.GetComponent<ScaleTo>().enabled = true;

    }
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        // This overlap check is the only success condition, and it runs every frame while
        // dragging.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects((pointer.GetComponent<BoxCollider>().bounds)))
        {
            Clock.SetActive(false);
            pointer.SetActive(false);
            Pipe.SetActive(true);
            // Deactivating first makes the activation below re-enable the effect even if it was
            // already active.
            StarParticles.SetActive(false);
            StarParticles.SetActive(true);
            Baloons.SetActive(true);

            iTween.MoveTo(Next, iTween.Hash("x", 2.44f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // The tool is removed once placed, so this step cannot be repeated.
            Destroy(this.gameObject);
        }
    }
    void onComplete()
    {
    }

}

/*
 * Lets the player drag this object onto pointer once. On the first overlap it snaps to the
 * pointer, shows Picker, and then it and BoneLayer slide to x -3 while Picker slides to x 0, all
 * over two seconds. OnMouseDown and OnMouseUp set the held and resting pose, and isDone then stops
 * grab, drag and release handling so the move runs only once.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragRetracter : MonoBehaviour
{
    private Vector3 screenPoint;
    /// <summary>
    /// Gap between the object and the cursor at grab time, added back each drag frame so the object
    /// keeps its grip point.
    /// </summary>
    private Vector3 offset;
    public GameObject pointer;

    public GameObject BoneLayer;
    public GameObject Picker;
    public GameObject StarParticles;

    bool isDone;

    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(

            Input.mousePosition.x, Input.mousePosition.y, 0f));
            // pointer is set active both on grab and on release, so the target stays visible until
            // the hit.
            pointer.SetActive(true);

            GetComponent<ScaleTo>().enabled = false;
            // Tilts 20 degrees while held; release straightens it to 0.
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 20);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    void OnMouseUp()
    {
        if (!isDone)
        {
            // Rest spot is (0, -3.75).
            iTween.MoveTo(this.gameObject, new Vector3(0f, -3.75f, 0), 0.2f);
            pointer.SetActive(true);

            GetComponent<ScaleTo>().enabled = true;
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);


        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;
        if (GetComponent<BoxCollider>().bounds.Intersects(pointer.GetComponent<BoxCollider>().bounds))
        {
            StarParticles.SetActive(false);
            StarParticles.SetActive(true);
            isDone = true;
            pointer.SetActive(false);
            Picker.SetActive(true);
            // Snapping to the pointer gives the slide the same start wherever the overlap
            // happened.
            gameObject.transform.position = pointer.transform.position;
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 3);

            // All three tweens share the same two-second linear timing, so they move together.
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -3f, "time", 2f,"easetype",iTween.EaseType.linear));

            iTween.MoveTo(BoneLayer, iTween.Hash("x", -3f, "time", 2f, "easetype", iTween.EaseType.linear));

            iTween.MoveTo(Picker, iTween.Hash("x", 0f, "time", 2f, "easetype", iTween.EaseType.linear));


        }
    }

    void onComplete()
    {
    }
}

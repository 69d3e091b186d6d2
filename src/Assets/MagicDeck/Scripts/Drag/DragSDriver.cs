/*
 * Lets the player drive each child of Screw in turn: dragging this object so its first child's
 * collider overlaps the pointer hides this mesh and shows ScrewDriverAnim beside the matching
 * ScrewAfterTigt child. OpenDrag runs 1.5 seconds later and swaps the Screw child for its
 * ScrewAfterTigt partner, then either returns the object for the next screw or, after the last
 * one, calls onComplete. isCollide blocks grabs and release handling from a hit until OpenDrag
 * clears it. Screw and ScrewAfterTigt children are paired by index, so both need the same order.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSDriver : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject Screw;
    public GameObject ScrewAfterTigt;
    public GameObject ScrewDriverAnim;
    public GameObject Retracter;
    public GameObject BoneLayer;
   public GameObject Baloons;
    public GameObject Next;

    public GameObject Clock;

    bool isCollide;
    bool isDrag;

    /// <summary>
    /// Screws driven so far; it indexes the next Screw child and reaches the child count at the
    /// end.
    /// </summary>
    int count;

    void OnMouseDown()
    {
        if (!isCollide)
        {

            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(

            Input.mousePosition.x, Input.mousePosition.y, 0f));

            GetComponent<ScaleTo>().enabled = false;
            // After the last screw isCollide stays set, so this never runs with count out of
            // range.
            Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
            // Held upright at 0 degrees; the rest pose set on release is -25.
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            Pointer.SetActive(true);

        }
    }

    void OnMouseUp()
    {
        if (!isCollide)
        {
            iTween.MoveTo(this.gameObject, new Vector3(0f, -3.89f, 0), 0.2f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, -25);
            GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);


        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;
        // The hit point is child 0's collider, not this object's own collider.
        if (transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isCollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            ScrewDriverAnim.SetActive(true);
            gameObject.GetComponent<MeshRenderer>().enabled = false;


          
            // Places the animation 0.95 left of and 0.53 below the target ScrewAfterTigt child,
            // using count before it rises.
            ScrewDriverAnim.transform.position = new Vector3(ScrewAfterTigt.transform.GetChild(count).transform.position.x - 0.95f, ScrewAfterTigt.transform.GetChild(count).transform.position.y - 0.53f, 0f);
            Invoke("OpenDrag", 1.5f);
            // count rises after the Invoke is queued, so OpenDrag uses count - 1 for the screw
            // just driven.
            count++;
           

        }
    }
    public void OpenDrag()
    {
        // Example: with three screws, OpenDrag sees count 1 and 2 after the first two hits and
        // returns the object; after the third it sees 3 and finishes.
        if(count<Screw.transform.childCount)
        {
            ScrewDriverAnim.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            ScrewAfterTigt.transform.GetChild(count-1).gameObject.SetActive(true);
            Screw.transform.GetChild(count-1).gameObject.SetActive(false);
            iTween.MoveTo(this.gameObject, new Vector3(0f, -3.89f, 0), 0.2f);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            GetComponent<ScaleTo>().enabled = true;
            isCollide = false;
        }
        else
        {
            ScrewDriverAnim.SetActive(false);
            Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
            ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);
            // isCollide stays set here, so no further grabs are accepted.
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 3);
            onComplete();
            
            Clock.SetActive(false);
        }
    }

    public void DestroyObject()
    {
        Destroy(Retracter);
        Destroy(ScrewDriverAnim);
        // Removes Retracter and the animation together with this object once the closing slide has
        // had time to finish.
        Destroy(gameObject);
    }
    
    void onComplete()
    {
        Baloons.SetActive(true);
        Next.SetActive(true);
        // Retracter slides 8 units left of where it is over 0.7 seconds; DestroyObject is timed by
        // Invoke to the same 0.7 seconds rather than by the tween's end.
        iTween.MoveTo(Retracter, iTween.Hash("x", Retracter.transform.position.x-8, "time", 0.7f, "easetype", iTween.EaseType.linear));
        Invoke("DestroyObject", 0.7f);
    }
}

/*
 * Runs a step where four screws are tightened. While held, the screwdriver hides its own mesh and
 * shows child 0, whose collider is tested against a Pointer placed on the current loose screw. On
 * a hit, it shows ScrewDriverAnim beside the matching tightened screw, and after 2 seconds
 * OpenDrag swaps the loose screw for the tightened one. count indexes the children of both Screw
 * and ScrewAfterTigt and moves on at the hit, so OpenDrag works on count - 1. After the fourth
 * screw, the tool slides off and is destroyed while Next slides in.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBrainScrewDriver : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;

    public GameObject Screw;
    public GameObject ScrewAfterTigt;
    public GameObject ScrewDriverAnim;


    public GameObject LargeBone;

    public GameObject StarParticle;

    public GameObject Baloons;

    public GameObject Next;

    bool isCollide;
    bool isDrag;
    /// <summary>
    /// Number of screws started so far, from 0 to 4.
    /// </summary>
    int count;


    void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position -
                Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

            gameObject.GetComponent<ScaleTo>().enabled = false;
            // While dragging, child 0 replaces the visible tool; OnMouseUp and OpenDrag bring the
            // mesh back.
            gameObject.GetComponent<MeshRenderer>().enabled = false;

            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        // Guarded by isCollide, so releasing the mouse during the 2-second screw animation leaves
        // the tool where it is.
        if (!isCollide)
        {

            iTween.MoveTo(gameObject, new Vector3(0, -3.89f, 0), 0.2f);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.GetComponent<ScaleTo>().enabled = true;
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

        // The hit test uses the collider of child 0, not the root, since child 0 is what shows
        // while dragging.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isCollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            ScrewDriverAnim.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);

            // Places the animation 0.8 to the right of and 0.35 below the tightened screw.
            ScrewDriverAnim.transform.position = new Vector3(ScrewAfterTigt.transform.GetChild(count).transform.position.x+0.8f, ScrewAfterTigt.transform.GetChild(count).transform.position.y - 0.35f, 0f);
            Invoke("OpenDrag", 2f);
            // count moves on here, before OpenDrag runs, so the loose screw to swap is count - 1.
            count++;
        }
    }

    public void OpenDrag()
    {
        // Hits 1 to 3 leave count at 1 to 3 and free the tool; the fourth hit leaves count at 4
        // and ends the step.
        if (count < 4)
        {
            ScrewDriverAnim.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
            ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);
            iTween.MoveTo(gameObject, new Vector3(0, -3.89f, 0), 0.2f);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            // The tool is freed only after the swap, so no new hit can start during the 2-second
            // wait.
            isCollide = false;

        }
        else
        {
            StarParticle.SetActive(false);
            StarParticle.SetActive(true);
            ScrewDriverAnim.SetActive(false);
            Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
            ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);
            Next.SetActive(true);

            iTween.MoveTo(Next, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // onComplete is named here, so it runs after the 0.5-second slide.
            iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));

        }
    }


    void onComplete()
    {
        // Removes both the screw animation object and the tool.
        Destroy(ScrewDriverAnim);
        Destroy(gameObject);

    }
}

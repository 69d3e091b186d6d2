/*
 * Lets the player drive six screws in turn by dragging a tool onto a pointer placed on each child
 * of Screw. While the tool is held, its own mesh is hidden and its first child is shown, and that
 * child's box is what must meet the pointer. A hit shows ScrewDriverAnim at the screw. One second
 * later OpenDrag swaps the screw for the matching child of ScrewAfterTigt, then either reopens
 * dragging or, after the sixth screw, runs the finishing effects and slides the tool away to
 * onComplete.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScrewDriver : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Clock;
    public GameObject Screw;
    public GameObject ScrewAfterTigt;
    public GameObject ScrewDriverAnim;
    public GameObject LargeBone;
    public GameObject StarParticle;
    public GameObject Baloons;
    public GameObject Next;
    bool isCollide;
    bool isDrag;
    int count;
    private void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;
            
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);
        }
    }
    private void OnMouseUp()
    {
        // Tests isCollide rather than isDrag, so a release after a hit leaves the tool where it is
        // until OpenDrag moves it back.
        if (!isCollide)
        {
            iTween.MoveTo(gameObject, new Vector3(0, -4.19f, 0), .2f);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    private void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;

        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isCollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            ScrewDriverAnim.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            // Puts the animation 0.78 to the right of and 0.33 below the screw at index count.
            ScrewDriverAnim.transform.position = new Vector3(Screw.transform.GetChild(count).transform.position.x + .78f, Screw.transform.GetChild(count).transform.position.y - .33f, 0f);
            // Only the fourth to sixth screws (count 3, 4 and 5) turn LargeBone, each adding 3
            // degrees to its z rotation as it stands at that moment.
            if (count > 2)
            {
                iTween.RotateTo(LargeBone, iTween.Hash("z", LargeBone.transform.localRotation.eulerAngles.z+3, "time", 1f, "easetype", iTween.EaseType.linear));
            }
            // count is raised before the delayed OpenDrag runs, so OpenDrag uses count - 1 for the
            // screw just driven.
            Invoke("OpenDrag", 1);
            count += 1;
        }
    }
    public void OpenDrag()
    {
        
        // After the sixth hit count is 6, so the finishing branch runs. Screw and ScrewAfterTigt
        // each need at least six children.
        if (count < 6)
        {
            ScrewDriverAnim.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
            ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);
            iTween.MoveTo(gameObject, new Vector3(0, -4.19f, 0), .2f);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            isCollide = false;
        }
        else
        {
            Clock.SetActive(false);
            StarParticle.SetActive(false);
            StarParticle.SetActive(true);
            Baloons.SetActive(true);
            ScrewDriverAnim.SetActive(false);
            Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
            ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);
            iTween.MoveTo(Next, iTween.Hash("x", 2.49f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", .5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }
    }

    /// <summary>
    /// Called by name from the slide-out tween's oncomplete.
    /// </summary>
    void onComplete()
    {
        Destroy(ScrewDriverAnim); Destroy(this.gameObject);
    }
}

/*
 * Lets the player drag this object onto a pointer placed over each child of Screw in turn, showing
 * that child on each hit. OnMouseDown enlarges the object and moves the pointer to the child given
 * by count, OnMouseDrag follows the cursor and tests for overlap, and OnMouseUp returns the object
 * when no hit happened. After a hit the object jumps below rest and rises back, and OpenDrag
 * clears isCollide so the next grab works. After the last child, ScrewDriver slides in to x 0 and
 * onComplete destroys this object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLegScrew : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject Screw;
    public GameObject ScrewDriver;

    
    public GameObject StarParticles;

    bool isCollide;
    bool isDrag;

    /// <summary>
    /// Index of the next Screw child to show; it reaches the child count when all are shown.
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

            // Disables ScaleTo and enlarges to 1.2 while held; both are undone on release without
            // a hit and in OpenDrag.
            GetComponent<ScaleTo>().enabled = false;
            
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            // After the last child isCollide stays set, so this line never runs with count out of
            // range.
            Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);

        }
    }

    void OnMouseUp()
    {


        // isDrag is set by a hit, so a release after a hit leaves the rise tween alone.
        if (!isDrag)
        {
            iTween.MoveTo(this.gameObject, new Vector3(0f, -4.13f, 0), 0.2f);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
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
        if (GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isCollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            Screw.transform.GetChild(count).gameObject.SetActive(true);
            // The jump to y -6 is the start point for the rise to -4.13 below.
            gameObject.transform.position = new Vector3(0, -6, 0);

            count++;

            // Example: with two children, the first hit gives count 1 and returns the object; the
            // second gives count 2 and brings in ScrewDriver.
            if (count < Screw.transform.childCount)
            {
                gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                iTween.MoveTo(this.gameObject, iTween.Hash("y", -4.13f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
            }
            else
            {
                StarParticles.SetActive(false);
                StarParticles.SetActive(true);
                ScrewDriver.SetActive(true);
                // The tween moves ScrewDriver but reports completion to this object, which then
                // destroys itself.
                iTween.MoveTo(ScrewDriver, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
            }

        }
    }

    public void OpenDrag()
    {
        iTween.MoveTo(this.gameObject, new Vector3(0f, -4.13f, 0), 0.2f);
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        GetComponent<ScaleTo>().enabled = true;
        // Clearing isCollide re-enables grabbing for the next Screw child.
        isCollide = false;


    }

    void onComplete()
    {
        Destroy(gameObject);
    }
}

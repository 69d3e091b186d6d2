/*
 * Lets the player drag this object across the first three children of bumps, one at a time,
 * shrinking the current bump while they overlap and filling a dust bar as it shrinks. OnMouseDown
 * records the grab offset and shows the pointers and bar, OnMouseDrag moves the object and does
 * the shrinking, and OnMouseUp sends it back to rest. The shared count indexes both the bumps
 * children and the bumsPointers children, so both need the same order. Once child 2 is hidden,
 * isDone locks all input, Lazer slides in and onComplete removes bumps and this object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider))]
public class DragLegIceBag : MonoBehaviour
{

    private Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the object and the cursor at grab time, added back each drag frame
    /// so the object keeps its grip point instead of jumping onto the cursor.
    /// </summary>
    private Vector3 offset;


    public GameObject bumps;
    public GameObject bumsPointers;
    public GameObject Lazer;
    public GameObject DustBar;
    public GameObject StarParticles;
    bool isDone;
    /// <summary>
    /// Index of the bump being worked; it also picks the visible bumsPointers child, and it rises
    /// only from 0 to 2.
    /// </summary>
    int count = 0;

    void OnMouseDown()
    {
        if (isDone)
            return;

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // The cursor is converted with z 0 here and in OnMouseDrag, so both conversions use the
        // same depth and the offset stays consistent.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(

        Input.mousePosition.x, Input.mousePosition.y, 0f));

        bumsPointers.SetActive(true);

        // Straightens to z 0 for the drag; OnMouseUp tilts it back to -32.
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        DustBar.SetActive(true);
       
        

    }

    void OnMouseUp()
    {
        if (!isDone) {
            // Skipped once isDone is set, so the finishing slide to x -8 is not overridden by this
            // return to (0, -4.14).
            iTween.MoveTo(this.gameObject, new Vector3(0f, -4.14f, 0), 0.2f);

            bumsPointers.SetActive(false);

            // Disabling the AudioSource stops the sound that OnMouseDrag turns on while
            // overlapping a bump.
            GetComponent<AudioSource>().enabled = false;
            iTween.RotateTo(gameObject, iTween.Hash("z", -32f, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = true;
           

               
        }
    }

    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);


        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;


        // The activeSelf check stops a bump that was already hidden from being worked again.
        if (GetComponent<BoxCollider>().bounds.Intersects(bumps.transform.GetChild(count).GetComponent<BoxCollider>().bounds)
            && bumps.transform.GetChild(count).gameObject.activeSelf)
        {    GetComponent<AudioSource>().enabled = true;

            // Each overlapping drag frame takes 0.008 from the bump's x and y scale and adds 0.013
            // to the bar. Example: a bump at scale 1 takes about 75 frames to reach 0.4, raising
            // the bar by about 0.98.
            if (bumps.transform.GetChild(count).transform.localScale.x > 0.4)
            {
                DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, DustBar.transform.GetChild(0).transform.localScale.y + 0.013f, 1);
                bumps.transform.GetChild(count).transform.localScale = new Vector3(bumps.transform.GetChild(count).transform.localScale.x - 0.008f, bumps.transform.GetChild(count).transform.localScale.y - 0.008f, 0);
            }
            else
            {
                bumps.transform.GetChild(count).gameObject.SetActive(false);
                if (count == 2)
                {
                   isDone = true;
                    // Turning the particles off and then on restarts them even if they were
                    // already active.
                    StarParticles.SetActive(false);
                    StarParticles.SetActive(true);
                    Lazer.SetActive(true);
                    Destroy(bumsPointers);
                    DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);

                    DustBar.SetActive(false);
                    GetComponent<AudioSource>().enabled = false;
                    iTween.MoveTo(Lazer, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
                    // Only this tween reports completion; iTween calls onComplete by name on this
                    // object when it ends.
                    iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
                    
                }
                else
                {
                    // Empties the bar for the next bump, then moves the visible pointer from the
                    // finished bump to the next one.
                    DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);

                    bumsPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = false;
                    count++;
                    bumsPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = true;

                }

                
            }


        }
    }

    void onComplete()
    {
        Destroy(bumps);
        Destroy(gameObject);
    }


}

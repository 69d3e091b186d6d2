/*
 * Runs a two-stage retractor placement driven by count, which starts at 1. A press tilts the tool
 * and puts Pointer beside Retracter1 in stage 1 or Retracter2 in stage 2. A drag that overlaps
 * Pointer snaps the tool and shows that stage's retractor. Stage 1 tweens back and calls OpenDrag,
 * which re-arms the tool and moves to stage 2. Stage 2 hides the mesh and calls OpenSkin, which
 * spreads both retractors; the end of that tween runs onComplete, which brings in NextTool and
 * removes this component. iscollide locks press and release while a placement is running, and
 * isDrag stops mouse following.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragNeckRetractor : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Pointer;
    public GameObject Retracter1;
    public GameObject Retracter2;
    public GameObject SkinOpening;
    public GameObject Cut;
    public GameObject NextTool;

    public GameObject StarParticle;

    bool isZoom = false;
    bool isZoomOut = false;
    bool isDrag = false;
    bool iscollide = false;


    /// <summary>
    /// count is the stage number and only OpenDrag advances it. Stage 2 ends through OpenSkin
    /// rather than OpenDrag, so count stops at 2.
    /// </summary>
    int count = 1; 
    void OnMouseDown()
    {
        // iscollide stays true from a hit until OpenDrag, so presses during the placement tween do
        // nothing.
        if (!(iscollide))
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.3f));
            if (count == 1)
            {
                // The marker goes 0.5 units to the left of Retracter1 in stage 1, and 0.5 units to
                // the right of Retracter2 in stage 2.
                Pointer.transform.position = new Vector3(Retracter1.transform.position.x - 0.5f, Retracter1.transform.position.y, 0);
                iTween.RotateTo(this.gameObject, iTween.Hash("z", -23f, "time", 0.3f));
                Pointer.SetActive(true);
            }
            if (count == 2)
            {
                Pointer.transform.position = new Vector3(Retracter2.transform.position.x + 0.5f, Retracter2.transform.position.y, 0);
                iTween.RotateTo(this.gameObject, iTween.Hash("z", 175f, "time", 0.3f));
                Pointer.SetActive(true);
            }
        }
    }

    void Update()
    {
    }

    void OnMouseUp()
    {
        if (!(iscollide))
        {
            // The rest angle depends on the stage: 0 degrees in stage 1 and 213 degrees in stage
            // 2, the angle the tool snaps to on a hit.
            if (count == 1)
            {
                iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.3f));
            }
            if (count == 2)
            {
                iTween.RotateTo(this.gameObject, iTween.Hash("z", 213f, "time", 0.01f));
            }
            iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", -4.2f, "time", 0.3f));
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    /// <summary>
    /// iTween calls this when the stage-1 return tween ends. isDrag stays true until the next press
    /// clears it.
    /// </summary>
    public void OpenDrag()
    {
        this.gameObject.GetComponent<ScaleTo>().enabled = true;
        iscollide = false;
        count = count + 1;
    }

    public void OpenSkin()
    {
        // Both targets are read once, when the call is made: Retracter1 moves 0.4 to the right and
        // Retracter2 0.4 to the left over 1 s. Only the second tween reports completion, to
        // onComplete.
        iTween.MoveTo(Retracter1, iTween.Hash("x", Retracter1.transform.position.x + 0.4f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Retracter2, iTween.Hash("x", Retracter2.transform.position.x - 0.4f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
        SkinOpening.SetActive(true);
        Invoke("ShowBalls", 0.5f);
    }

    public void ShowBalls()
    {
        // This expects SkinOpening to have at least three children, the third of which has a child
        // of its own.
        SkinOpening.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
    }

    void OnMouseDrag()
    {
        // This is set on a hit, so the tool stops following the mouse until the next press.
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects((Pointer.GetComponent<BoxCollider>().bounds)))
        {
            // The tool snaps to (0, -6.7) first. In stage 1 it then tweens up to (0, -4.2) over 1
            // s.
            this.gameObject.transform.position = new Vector3(0f, -6.7f, 0);
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 213f, "time", 0.01f));
            if (count == 1)
            {
                iscollide = true;
                isDrag = true;

                Pointer.SetActive(false);
                Retracter1.SetActive(true);
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", -4.2f, "time", 1f, "oncompletetarget", this.gameObject, "oncomplete", "OpenDrag"));
            }
            if (count == 2)
            {
                iscollide = true;
                isDrag = true;
                Pointer.SetActive(false);
                Retracter2.SetActive(true);
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                // The 0.01 s tween acts as a near-immediate callback into OpenSkin.
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", -6f, "time", 0.01f, "oncompletetarget", this.gameObject, "oncomplete", "OpenSkin"));
                isZoom = true;

            }
        }
    }
    void onComplete()
    {
        iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        isZoomOut = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        Cut.SetActive(false);
        // Only this script is removed. The GameObject stays in the scene with its mesh hidden.
        Destroy(this.gameObject.GetComponent<DragNeckRetractor>());
    }
}

/*
 * Lets the scalpel make a sequence of cuts, tracked by count starting at 0. A press puts Pointer
 * on the first child of Cuts. A drag whose ScalCollider overlaps Pointer locks the tool, slides it
 * 3 units down and grows Cuts child[count] to full size, then calls OpenDrag. OpenDrag spreads the
 * Retracters children after the first cut and recycles the scalpel off-screen while count is below
 * 2; otherwise it runs onComplete. It then increments count. After a spread, OpenSkin and
 * ShowEffects reveal skin, effects and the next tool, using count-1.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragNeckScalpel : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject ScalCollider;
    public GameObject Pointer;
    public GameObject Cuts;
    public GameObject Retracter;
    public GameObject Retracters;
    public GameObject SkinOpening;
    public GameObject Tools;
    public GameObject StarParticle;
    /// <summary>
    /// isCollide blocks new presses from a hit until SetScalPosition clears it. IsDrag stops mouse
    /// following and the release reset.
    /// </summary>
    bool isCollide = false;
    bool IsDrag;
    int count = 0;
    void OnMouseDown()
    {
        if (!(isCollide))
        {
            IsDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            Pointer.transform.position = (Cuts.transform.GetChild(0)).transform.position;
            iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 0.2f);
            iTween.ScaleTo(this.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
            Pointer.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!(IsDrag))
        {
            iTween.RotateTo(this.gameObject, new Vector3(0f, 0f, 47.212f), 0.2f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(this.gameObject, new Vector3(0, -4.24f, 0f), 0.2f);
            Pointer.SetActive(false);
        }
    }
    void OnMouseDrag()
    {
        if (IsDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        // The hit test uses the separate ScalCollider object, not this object's own box collider.
        if (ScalCollider.GetComponent<BoxCollider>().bounds.Intersects((Pointer.GetComponent<BoxCollider>().bounds)))
        {
            IsDrag = true;
            isCollide = true;
            Pointer.SetActive(false);
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            // The scalpel snaps to 1.1 units right of and 1 unit below the marker, then moves 3
            // units down over 1 s, in step with the cut's 1 s growth.
            this.gameObject.transform.position = new Vector3(Pointer.transform.position.x + 1.1f, Pointer.transform.position.y - 1f,0);
            iTween.MoveTo(this.gameObject, iTween.Hash("y", Pointer.transform.position.y - 3, "time", 1f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Cuts.transform.GetChild(count).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "OpenDrag"));
        }
    }
    public void OpenDrag()
    {
        // From the second cut on, the two retractor children move apart by 0.4 each. The end of
        // the second tween runs OpenSkin.
        if (count > 0)
        {
            iTween.MoveTo(Retracters.transform.GetChild(0).gameObject, iTween.Hash("x", Retracters.transform.GetChild(0).transform.position.x - 0.4f, "time", 1f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(Retracters.transform.GetChild(1).gameObject, iTween.Hash("x", Retracters.transform.GetChild(1).transform.position.x + 0.4f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "OpenSkin"));
        }
        if (count < 2)
        {
            iTween.RotateTo(this.gameObject, new Vector3(0f, 0f, 47.212f), 0.2f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            // The tool slides to x -8. SetScalPosition then puts it at local x 8 and unlocks it
            // for the next cut.
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "SetScalPosition"));
            iTween.MoveTo(Retracter, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            StarParticle.SetActive(false);
            StarParticle.SetActive(true);
            Pointer.SetActive(false);
        }
        else
        {
            onComplete();

        }
            // The increment happens before the 1 s spread ends. So for the cut made at count 1,
            // count is already 2 when OpenSkin runs, and count-1 = 1 selects the matching
            // SkinOpening child.
            count++;
    }
    public void OpenSkin()
    {
        SkinOpening.transform.GetChild(count - 1).gameObject.SetActive(true);
        // This undoes the spread from OpenDrag, moving each retractor 0.4 back toward the centre.
        iTween.MoveTo(Retracters.transform.GetChild(0).gameObject, iTween.Hash("x", Retracters.transform.GetChild(0).transform.position.x + 0.4f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Retracters.transform.GetChild(1).gameObject, iTween.Hash("x", Retracters.transform.GetChild(1).transform.position.x - 0.4f, "time", 1f, "easetype", iTween.EaseType.linear));
        Invoke("ShowEffects", 0.5f);
    }
    public void ShowEffects()
    {
        Debug.Log(count);
        SkinOpening.transform.GetChild(count - 1).transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
        // This slides in Tools child[count], so Tools needs one more child than the highest count
        // reached.
        iTween.MoveTo(Tools.transform.GetChild(count ).gameObject, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Cuts.transform.GetChild(count -1).gameObject.SetActive(false);
    }
    public void SetScalPosition()
    {
        // The tool is placed to the right, but isCollide reset here is what allows the next press.
        this.gameObject.transform.localPosition = new Vector3(8, -4.24f, 0);
        isCollide = false;
    }
    void onComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // The finished scalpel slides to x -8 and is not brought back.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }
}

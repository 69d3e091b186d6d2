/*
 * Drives a syringe across the wounds under Wounds in child order, with count as the current index.
 * A press shrinks and turns the syringe and shows InjectionPointer on the current wound. A drag
 * that overlaps that wound's box collider locks the syringe beside it. Over 1 s the wound shrinks
 * to 0, child 1 moves and child 0 stretches, then onComplete runs. onComplete either resets the
 * syringe from x 8 and advances count, or, after the last wound, shows the stars, brings in
 * NextTool and slides the syringe out.
 */
using UnityEngine;

public class InjectionNeckScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject InjectionPointer;
    public GameObject NextTool;
    public GameObject Wounds;
    /// <summary>
    /// IsDone is true from a hit until onComplete re-arms the syringe. While it is true, press and
    /// release do nothing except pause ScaleTo.
    /// </summary>
    bool IsDone = false;
    bool isDragging = false;
    int count = 0;

    private Vector3 ScreenPoint;
    private Vector3 Offset;
    void OnMouseDown()
    {
        if (!IsDone)
        {
            InjectionPointer.transform.position = Wounds.transform.GetChild(count).transform.position;
            InjectionPointer.SetActive(true);
            isDragging = false;
            // During a drag the syringe uses scale 0.6 and angle -180.6. Release and onComplete
            // restore scale 0.7 and angle -134.
            gameObject.transform.localScale = new Vector3(.6f, .6f, .6f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, -180.6f);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
        // This line is outside the IsDone check, so every press pauses ScaleTo.
        this.gameObject.GetComponent<ScaleTo>().enabled = false;
    }
    void OnMouseUp()
    {
        if (!IsDone)
        {
            InjectionPointer.SetActive(false);
            gameObject.transform.localScale = new Vector3(.7f, .7f, .7f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, -134f);
            gameObject.transform.position = new Vector3(0, -4.13f, 0);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        if (isDragging)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // The test uses the box collider of only the current wound, Wounds child[count].
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects((Wounds.transform.GetChild(count).GetComponent<BoxCollider>().bounds)))
        {
            IsDone = true;
            isDragging = true;
            
            InjectionPointer.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = true;
            // The syringe is placed 0.5 units right of and 0.55 units below the wound centre.
            gameObject.transform.position = new Vector3(Wounds.transform.GetChild(count).transform.position.x + 0.5f, Wounds.transform.GetChild(count).transform.position.y - 0.55f, 0);
            iTween.ScaleTo(Wounds.transform.GetChild(count).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(this.gameObject.transform.GetChild(1).gameObject, iTween.Hash("x", -1.03f, "y", 1.15f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            // This tween is the one that calls onComplete, after 1 s.
            iTween.ScaleTo(this.gameObject.transform.GetChild(0).gameObject, iTween.Hash("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));

        }
    }

    public void onComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        // With three wounds, childCount - 1 is 2. Count 0 and count 1 take this branch and
        // advance, while count 2 finishes the sequence.
        if (count < Wounds.transform.childCount - 1)
        {
            InjectionPointer.SetActive(false);
            // Time 0 returns child 1 and child 0 to their start values at once, ready for the next
            // injection.
            iTween.MoveTo(this.gameObject.transform.GetChild(1).gameObject, iTween.Hash("x", -0.3f, "y", 0.38f, "time", 0f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(this.gameObject.transform.GetChild(0).gameObject, iTween.Hash("y", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
            // The syringe re-enters from x 8 and slides to x 0 over 0.5 s.
            this.gameObject.transform.position = new Vector3(8f, -4.13f, 0);
            iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.localScale = new Vector3(.7f, .7f, .7f);
            this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, -134f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            IsDone = false;
            count++;
        }
        else
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            StarParticles.SetActive(true);
            NextTool.SetActive(true);
            iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        }
    }
}

/*
 * Runs the incision step: the scalpel is dragged onto the first child of Wounds, tweens to the
 * start of the cut and plays the cut, and then the Retractor is brought in. Mouse down swaps the
 * visible model for ScalpelAfterPick, and a missed drop returns the scalpel. A hit sets isDrag,
 * which locks the mouse handlers, and DrawCut then onComplete follow through iTween callbacks
 * named as strings.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalScalpel : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;

    public GameObject ScalpelAfterPick, Wounds,pointer,Marker,ScalpelinWound,Retractor,ToolParticle;
    /// <summary>
    /// Set on the first overlap with the wound collider and never cleared.
    /// </summary>
    bool isDrag;

    void OnMouseDown()
    {
        if (isDrag == false)
        {
            ToolParticle.SetActive(false);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            gameObject.GetComponent<Animator>().enabled = false;

            // After a successful drop this mesh stays hidden, because OnMouseUp skips its restore
            // once isDrag is set; ScalpelinWound is shown in its place.
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            ScalpelAfterPick.SetActive(true);
            pointer.transform.position = Marker.transform.GetChild(0).gameObject.transform.position;
            pointer.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        if (isDrag == false)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.2f, "time", 0.3f));
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            ScalpelAfterPick.SetActive(false);
            pointer.SetActive(false);

        }
    }

    public void DrawCut()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        ScalpelAfterPick.SetActive(false);
        ScalpelinWound.SetActive(true);
        Wounds.GetComponent<Animator>().enabled = true;



        // Moves the scalpel 2 units down from its current y over 2 seconds, for example from 0.6
        // to -1.4, then calls onComplete.
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y + -2.0f, "time", 2f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "onComplete"));

    }

    void OnMouseDrag()
    {
        if (isDrag == true)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;



        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(0).GetComponent<BoxCollider>().bounds))
        {
            pointer.SetActive(false);
            isDrag = true;
            // The start of the cut depends on isScene: y is -0.44 when it is true and 0.6 when it
            // is false, with x at -0.96 in both cases.
            if (GameManager.Instance.isScene == true)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.96f, "y", -0.44f, "time", 0.5f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "DrawCut"));
            }

            else if (GameManager.Instance.isScene == false)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.96f, "y", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "DrawCut"));
            }





        }
    }

    void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        if (GameManager.Instance.isMute == false)
        {

            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        ToolParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.3f, "easetype", iTween.EaseType.linear));


        // The Retractor moves to (0, -4), the rest point the tools here return to.
        iTween.MoveTo(Retractor, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));

        for (int i = 0; i < Marker.transform.childCount; i++)
        {
            Marker.transform.GetChild(i).gameObject.SetActive(false);

        }
        Destroy(this.GetComponent<DragSpinalScalpel>());
    }
}

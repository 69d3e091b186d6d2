/*
 * Drives a draggable scalpel. On start it slides to a set x position. A press plays a sound, shows
 * the pointer, messages the target object, and enlarges the scalpel or swaps its look. A drag
 * follows the mouse, keeping the grab offset. When the colliding object's box overlaps the
 * pointer's box, the scalpel animates a stroke while Cut grows, then leaves and asks the scene
 * object for the next tool. isDragging is the shared flag that makes the drag and release handlers
 * do nothing once the stroke has begun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class ScalpelDMC : MonoBehaviour
{
    public LegSkinCuttingScene skinCutting_Objects;

    private Vector3 screenPoint;
    private Vector3 offset;
    Quaternion startRotation;

    public GameObject collidingObject;
    public GameObject targetObject;
    public GameObject Pointer;
    public GameObject Cut;
    public string targetFunction;
    public string targetFunctionOnClick;

    public AudioClip Pressing;

    public float XPos_moveOnActive;

    public float rotationDegree_OnClick;
    public float delayTime;
    public float time;

    public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;
    Vector3 startPosition;
    int scalpelCuts;

    public GameObject[] collisionObjects;

    void Start() // Use this for initialization
    {
        // Adds a source if none exists, so the calls below always have one to configure and play.
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        gameObject.GetComponent<AudioSource>().playOnAwake = false;
        gameObject.GetComponent<AudioSource>().clip = Pressing;

        // Kept so OnMouseUp can undo the rotation applied on press.
        startRotation = gameObject.transform.localRotation;

        // Only x moves to XPos_moveOnActive, over 1 second; y is passed as its current value.
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
    }

    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();

        Pointer.SetActive(true);
        // OnMouseUp snaps back to this position if the drag ends before a cut.
        startPosition = gameObject.transform.position;
        targetObject.SendMessage(targetFunctionOnClick);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The gap between the object and the cursor's world point keeps the grab point under the
        // cursor instead of snapping the centre to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

        // With changeToolFlag the mesh is hidden and child 0 is shown as the held look; otherwise
        // the scalpel is scaled to 1.2.
        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        }

        if (rotateFlag)
        {
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
        }

        // Pauses any running ScaleTo tween so it does not fight the manual scale; OnMouseUp
        // resumes it.
        iTween.Pause(gameObject, "ScaleTo");
    }

    private void OnMouseUp()
    {
        // After the cut has started, release must not snap the scalpel back in the middle of the
        // stroke.
        if (isDragging)
            return;

        Pointer.SetActive(false);
        iTween.Resume(gameObject, "ScaleTo");
        gameObject.transform.position = startPosition;
        gameObject.transform.localScale = new Vector3(1f, 1f);
        gameObject.transform.localRotation = startRotation;
    }

    void OnMouseDrag()
    {
        if (isDragging)
            return;

        gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        iTween.Pause(gameObject, "ScaleTo");
        var curPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        var worldPos = Camera.main.ScreenToWorldPoint(curPos) + offset;
        transform.position = worldPos;

        // Both bounds are world-space axis-aligned boxes, so the test is an overlap of boxes, not
        // of exact shapes.
        if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            // Set before the tweens start, so later drag frames return early and the stroke runs
            // only once.
            isDragging = true;
            gameObject.transform.localPosition = new Vector3(1.48f, 0.97f, 0f);

            // From the fixed local position, the stroke moves 0.25 left and 3.2 down over 2
            // seconds.
            iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x - 0.25f, "y", gameObject.transform.position.y - 3.2f, "time", 2f, "easetype", iTween.EaseType.linear));
            // Cut scales to 1 over the same 2 seconds as the stroke, so the incision grows with
            // it; when it finishes, MoveScalpelOut is called on this object.
            iTween.ScaleTo(Cut, iTween.Hash("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveScalpelOut"));
        }
    }

    /// <summary>
    /// Restores normal scale and forwards targetFunction to the target; isDragging is left
    /// unchanged.
    /// </summary>
    public void CallTargetFunction()
    {
        gameObject.transform.localScale = new Vector3(1f, 1f);
        targetObject.SendMessage(targetFunction);
    }

    /// <summary>
    /// Hands movement to the moveTo component to leave the screen, swaps the marker and pointers
    /// for the cut-complete object, and then requests the next tool.
    /// </summary>
    IEnumerator MoveScalpelOut()
    {
        isDragging = true;
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;
        skinCutting_Objects.markerLine.SetActive(false);
        skinCutting_Objects.scalpelPointers.SetActive(false);
        skinCutting_Objects.cutComplete.SetActive(true);
        // The next tool is requested 1.1 seconds after the cut-complete state is shown.
        yield return new WaitForSeconds(1.1f);
        skinCutting_Objects.callShowNextTool();
    }
}

/*
 * Makes a drag tool that moves pieces one at a time from the scene into a tray. A press plays the
 * click sound, records where the tool started and either enlarges it or swaps in its child. Each
 * drag frame moves the tool to the cursor and tests collidingObject's box against the pieces and
 * the tray. Touching an active piece hides it, shows the child of the BonePicker referenced by
 * HeartCleaning_Objects and slides the tray in. Touching the tray while that child is shown drops
 * the piece, shows the next BoneInTray entry and slides the tray back. After the third drop the
 * tool leaves and HeartCleaning_Objects.callShowNextTool runs.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]
public class BonePartsPicker : MonoBehaviour
{
    /// <summary>
    /// Supplies BonePicker, tray and callShowNextTool; drag checks and the exit sequence
    /// dereference it.
    /// </summary>
    public KneeHeartCleaning HeartCleaning_Objects;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Quaternion startRotation;

    /// <summary>
    /// Its BoxCollider bounds are what get tested against the pieces and the tray.
    /// </summary>
    public GameObject collidingObject;

    public GameObject targetObject;

    public string targetFunction;

    /// <summary>
    /// Name of the message sent to targetObject on every press, unless the string is empty.
    /// </summary>
    public string targetFunctionOnClick;

    public AudioClip Pressing;
    /// <summary>
    /// World x that Start slides the tool to over one second.
    /// </summary>
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick;
    public float delayTime;
    public float time;

    /// <summary>
    /// While true, drag and release handling are skipped. It is set during tray animations and
    /// after the tool leaves, and cleared by EnableDrag.
    /// </summary>
    public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;

    private Vector3 startPosition;
    /// <summary>
    /// Number of pieces dropped. It selects the BoneInTray entry (1 shows index 0) and ends the
    /// step at 3.
    /// </summary>
    int bonesPicked = 0;

    public GameObject[] collisionObjects;
    public GameObject[] BoneInTray;
    /// <summary>
    /// Once a piece is picked up this becomes true; after that, a release no longer snaps the tool
    /// back or resumes ScaleTo.
    /// </summary>
    public bool isCollided = false;
    
    void Start()
    {
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        // playOnAwake is turned off so the Pressing clip sounds only on presses.
        gameObject.GetComponent<AudioSource>().playOnAwake = false;
        gameObject.GetComponent<AudioSource>().clip = Pressing;

        startRotation = gameObject.transform.localRotation;
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1.0f, "easeType", iTween.EaseType.linear));
    }

    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Captured on each press so that OnMouseUp can return the tool to this exact spot.
        startPosition = gameObject.transform.position;
        if (targetFunctionOnClick != string.Empty)
        {
            targetObject.SendMessage(targetFunctionOnClick);
        }

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The world-space offset between the object and the cursor keeps the grab point fixed
        // while dragging; the cursor's z is passed as 0.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        
        // Pauses this object's ScaleTo tweens while it is held.
        iTween.Pause(gameObject, "ScaleTo");
       
        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        }
        if(rotateFlag)
        {
            // Rotates only about z, to rotationDegree_OnClick over `time` seconds, keeping the
            // current x and y angles.
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
        }
    }

    void OnMouseUp()
    {
        if (isDragging)
        {
            return;
        }
        // A release restores Start's rotation and unit scale. This is skipped while isDragging is
        // set.
        gameObject.transform.localRotation = startRotation;
        gameObject.transform.localScale = new Vector3(1f, 1f);
        if (!isCollided)
        {
            gameObject.transform.position = startPosition;
            iTween.Resume(gameObject, "ScaleTo");
        }
       
    }

    /*
     * This function updates the objects screen position and position in the world to match the mouse position and add in the offset
     */
    void OnMouseDrag()
    {
        if(isDragging)
        {
            return;
        }

        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;



        // On every drag frame, each entry is checked. Only active entries with an enabled
        // BoxCollider can be picked; for any other entry, the else branch tests the tray instead.
        for (int i = 0; i <= ((collisionObjects.Length) -1); i++)
        {
            if ((collidingObject != null) && (collisionObjects[i].activeSelf) && (collisionObjects[i].GetComponent<BoxCollider>() != null) && (collisionObjects[i].GetComponent<BoxCollider>().enabled))
            {
                // A piece can be picked only while the BonePicker's child is hidden, which means
                // no piece is currently held.
                if (HeartCleaning_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf == false)
                {
                    if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                    {
                        isCollided = true;
                        collisionObjects[i].SetActive(false);
                        HeartCleaning_Objects.BonePicker.transform.GetChild(0).gameObject.SetActive(true);
                        HeartCleaning_Objects.BonePicker.GetComponent<MeshRenderer>().enabled = false;
                        // The tray slides to x -1.77 over 0.5 s, keeping its y, ready to receive
                        // the piece.
                        iTween.MoveTo(HeartCleaning_Objects.tray, iTween.Hash("x", -1.77f, "y", HeartCleaning_Objects.tray.transform.position.y, "time", 0.5f, "easeType", iTween.EaseType.linear));
                    }
                }

            }
            else if (HeartCleaning_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf)
            {
                if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(HeartCleaning_Objects.tray.GetComponent<BoxCollider>().bounds))
                {
                    // Locks dragging until the tray tween's oncomplete calls EnableDrag, so one
                    // drop is counted once.
                    isDragging = true;
                    bonesPicked++;
                    Debug.Log("colliding" + bonesPicked);
                    HeartCleaning_Objects.BonePicker.transform.GetChild(0).gameObject.SetActive(false);
                    HeartCleaning_Objects.BonePicker.GetComponent<MeshRenderer>().enabled = true;
                    // Example: the second drop makes bonesPicked 2 and shows BoneInTray[1].
                    BoneInTray[bonesPicked-1].SetActive(true);
                    iTween.MoveTo(HeartCleaning_Objects.tray, iTween.Hash("x", -5.18f, "y", HeartCleaning_Objects.tray.transform.position.y, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "EnableDrag"));
                    // On the third drop the tray collider is disabled so nothing more can land,
                    // and the exit coroutine starts.
                    if(bonesPicked>=3)
                    {
                        HeartCleaning_Objects.tray.GetComponent<BoxCollider>().enabled = false;
                        StartCoroutine(MoveBonePickerOut());
                    }
                }
            }

        }
    }
    /// <summary>
    /// Target of the tray tween's oncomplete; it reopens dragging for the next piece.
    /// </summary>
    public void EnableDrag()
    {
        isDragging = false;

    }
    /// <summary>
    /// One second after the last drop, dragging is locked, moveTo sends the tool off-screen and the
    /// tray is hidden; one second later the next tool is shown.
    /// </summary>
    private IEnumerator MoveBonePickerOut()
    {
        yield return new WaitForSeconds(1f);
        isDragging = true;
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;
        HeartCleaning_Objects.tray.SetActive(false);
        yield return new WaitForSeconds(1f);
        HeartCleaning_Objects.callShowNextTool();
    }
    /// <summary>
    /// Hides tray entries 0 to 2, matching the three-drop limit. BoneInTray needs at least three
    /// elements.
    /// </summary>
    public void DisableBonesInTray()
    {
        for (int i = 0; i <= 2; i++)
        {
            BoneInTray[i].SetActive(false);
        }

    }
}

/*
 * Drives the needle in the stitching step. Start slides it in to XPos_moveOnActive, and pressing
 * plays a sound, pauses its ScaleTo tween and either swaps to its first child or enlarges it.
 * Dragging moves the needle. When collidingObject overlaps an active collision object with an
 * enabled box, a stitch starts and input locks. The needle snaps beside the target and slides
 * left, rotates at 0.5 s, resets at 1.5 s and is freed 1 s later. The sixth stitch instead sends
 * the needle off and asks the joining scene for the next tool.
 */
using UnityEngine;
using System.Collections;
using Prime31;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class KSNeedleStiching : MonoBehaviour
{
    /// <summary>
    /// Supplies the Stiches array and woundStichingAni; Stiches must hold at least seven entries,
    /// since indices up to 6 are read.
    /// </summary>
    public LegSkinJoiningScene KSSkinJoiningScene_Objects;

    private Vector3 screenPoint;
    private Vector3 offset;
    private Quaternion startRotation;
    public GameObject collidingObject;
    public GameObject targetObject;
    public string targetFunction;
    public string targetFunctionOnClick;
    public AudioClip Pressing;
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick;
    public float delayTime;
    public float time;
    /// <summary>
    /// True while a stitch plays out; OnMouseDrag and OnMouseUp ignore input while it is set, and
    /// after the sixth stitch it stays set.
    /// </summary>
    public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;
    Vector3 startPosition;
    /// <summary>
    /// Stitches done so far, from 0 to 6; each successful overlap raises it before it is used as an
    /// index.
    /// </summary>
    int stichNumber = 0;

    public GameObject[] collisionObjects;

    void Start()
    {
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        {
            gameObject.GetComponent<AudioSource>().playOnAwake = false;
            gameObject.GetComponent<AudioSource>().clip = Pressing;
        }

        // Kept so releasing the needle without a stitch can undo the rotation applied on press.
        startRotation = gameObject.transform.localRotation;
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
    }
    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Release position is restored from this unless a stitch has started.
        startPosition = gameObject.transform.position;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        iTween.Pause(gameObject, "ScaleTo");
        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else 
        {
            // Enlarges the needle to 1.2 while held; release or a successful stitch puts it back
            // to 1.
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        }

        if (rotateFlag)
        {
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y",
                            gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time,
                            "easeType", iTween.EaseType.linear));
        }
    }

    void OnMouseUp()
    {
        // During a stitch the release is ignored, so the needle keeps the path the stitch
        // animation gives it instead of jumping back.
        if (isDragging)
            return;
        iTween.Resume(gameObject, "ScaleTo");
        gameObject.transform.position = startPosition;
            gameObject.transform.localScale = new Vector3(1f, 1f);
            gameObject.transform.localRotation = startRotation;
    }

    void OnMouseDrag()
    {
        if (isDragging)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Collision objects that are inactive or lack an enabled BoxCollider are skipped, and
        // nothing is checked while collidingObject is null.
        for (int i = 0; i <= collisionObjects.Length - 1; i++)
        {
            if (collidingObject != null && collisionObjects[i].activeSelf)                
            {                
                if (collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled)
                    if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                    {
                        isDragging = true;
                        // Capped at 6, so on the hit that takes it from 5 to 6 the needle-out
                        // sequence starts and no later stitch can push it higher.
                        if (stichNumber < 6)
                        {
                            stichNumber++;
                        }
                        gameObject.transform.localScale = new Vector3(1f, 1f);
                        KSSkinJoiningScene_Objects.woundStichingAni.GetComponent<AudioSource>().Play();
                        KSSkinJoiningScene_Objects.Stiches[stichNumber].transform.GetChild(0).gameObject.SetActive(false);
                        // Places the needle 1.44 right of and 0.5 below the hit object, then
                        // slides it 2 units left over 0.8 s.
                        gameObject.transform.localPosition = new Vector3(collisionObjects[i].transform.position.x + 1.44f, collisionObjects[i].transform.position.y -0.5f , collisionObjects[i].transform.position.z);
                        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x - 2f, "y", gameObject.transform.position.y, "time", 0.8f, "easeType", iTween.EaseType.linear));
                        // The timing gives the rotation at 0.5 s, the reset at 1.5 s and, for
                        // stitches below six, dragging again at 2.5 s.
                        Invoke("RotateNeedle", 0.5f);
                        Invoke("Needle_Reposition", 1.5f);
                        KSSkinJoiningScene_Objects.Stiches[stichNumber].GetComponent<FadeInOut>().enabled = true;
                        if (stichNumber >= 6)
                        {
                            StartCoroutine(MoveNeedleOut());
                        }
                    }
            }
        }

    }

    /// <summary>
    /// The Animator is switched on only for this clip; Needle_Reposition switches it off again
    /// before resetting the rotation.
    /// </summary>
    public void RotateNeedle()
    {
        gameObject.GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<Animator>().Play("rotate360");
    }
    /// <summary>
    /// With stichNumber 3, this hides Stiches[2], shows the marker child of Stiches[4] and frees
    /// dragging 1 s later; at 6 it hides Stiches[5] and leaves input locked.
    /// </summary>
    public void Needle_Reposition()
    {
        Debug.Log("colliding" + stichNumber);
        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        gameObject.transform.localPosition = new Vector3(0.34f, -4.25f, 0);
        if (stichNumber < 7)
            KSSkinJoiningScene_Objects.Stiches[stichNumber - 1].SetActive(false);
        if (stichNumber < 6)
        {
            KSSkinJoiningScene_Objects.Stiches[stichNumber + 1].transform.GetChild(0).gameObject.SetActive(true);
        }
        if (stichNumber < 6)
            Invoke("EnableDrag", 1f);
    }
    public void EnableDrag()
    {
        isDragging = false;
    }

    /// <summary>
    /// The 2 s wait lets Needle_Reposition run first at 1.5 s; then the needle's moveTo starts, and
    /// 1.1 s later the joining scene switches tools.
    /// </summary>
    IEnumerator MoveNeedleOut()
    {
        yield return new WaitForSeconds(2f);
        isDragging = true;
        GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1.1f);
        KSSkinJoiningScene_Objects.callShowNextTool();
    }
}

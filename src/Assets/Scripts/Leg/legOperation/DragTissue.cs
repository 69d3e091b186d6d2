/*
 * Runs a wiping step in which the player drags a tissue over blood marks until they fade. Pressing
 * shows the tissue, the pointers and the progress bar and pauses TissueBox's ScaleTo tween, and
 * releasing sends the tissue back and resumes that tween. While dragging over the current Blood
 * child, its alpha fades and the bar grows. When it fades out, the next child becomes the target.
 * After the child at index 1 is cleared, isDone locks all input and onComplete slides the bandage
 * in and the tissue box off screen.
 */
using UnityEngine;
using Prime31;

[RequireComponent(typeof(BoxCollider))]
public class DragTissue : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject TissueBox;
    public GameObject Blood;
    public GameObject Bandage;
    public GameObject DustPointers;
    public GameObject DustBar;
    public GameObject StarParticles;
    
    /// <summary>
    /// Index of the Blood child and DustPointers child being worked on; only 0 and 1 are ever
    /// reached, because clearing index 1 ends the step.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Once set, every mouse handler returns without acting, so the tissue cannot be reused after
    /// completion.
    /// </summary>
    bool isDone = false;

    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            gameObject.GetComponent<MeshRenderer>().enabled = true;

            DustPointers.SetActive(true);

            iTween.Pause(TissueBox, "ScaleTo");

            DustBar.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        if (!isDone)
        {
            // Snaps the tissue back to its fixed rest point under its parent and hides it, so
            // every new press starts from the same place.
            gameObject.transform.localPosition = new Vector3(-0.09f, 0.74f, 0);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<AudioSource>().enabled = false;
            DustPointers.SetActive(false);
            iTween.Resume(TissueBox, "ScaleTo");
        }
    }
    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Wiping counts only while the tissue's box overlaps the current blood mark's box and that
        // mark's collider is still enabled.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.transform.GetChild(count).GetComponent<BoxCollider>().bounds) &&
            Blood.transform.GetChild(count).GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            // Each drag frame over the mark lowers alpha by 0.011 and raises the bar by 0.013.
            // Starting from alpha 1, it takes 73 frames to reach 0.197 (at most 0.2) with a bar
            // height near 0.95, and the next frame clears the mark.
            if (Blood.transform.GetChild(count).GetComponent<tk2dSprite>().color.a > 0.2)
            {
                Blood.transform.GetChild(count).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Blood.transform.GetChild(count).GetComponent<tk2dSprite>().color.a - 0.011f);



                DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, DustBar.transform.GetChild(0).transform.localScale.y + 0.013f, 1);

            }
            else
            {
                Debug.Log(count);
                Blood.transform.GetChild(count).GetComponent<BoxCollider>().enabled = false;
                Blood.transform.GetChild(count).gameObject.SetActive(false);
                // Clearing the second mark finishes the step; clearing the first resets the bar
                // and moves the visible pointer from child 0 to child 1.
                if (count == 1)
                {
                    Destroy(DustPointers);
                    isDone = true;
                    gameObject.GetComponent<AudioSource>().enabled = false;
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    onComplete();
                }
                else
                {
                    DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                    DustPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = false;
                    count += 1;
                    DustPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Called by the iTween oncomplete set in onComplete once the tissue box has slid to x = -8.
    /// </summary>
    public void DestroyTissue()
    {
        Destroy(TissueBox);
    }
    void onComplete()
    {
        StarParticles.SetActive(true);

        DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
        DustBar.SetActive(false);
        Bandage.SetActive(true);
        iTween.MoveTo(Bandage, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(TissueBox, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyTissue"));
    }
}

/*
 * Runs a drag-and-drop step in which one draggable rod is placed twice, first onto Hole1 and then
 * onto Hole2. Mouse down lifts the rod and shows Pointer1 over the current target. Dragging moves
 * the rod with the cursor; when its collider overlaps the target, the rod tweens into place and
 * iTween calls ShowRod1 or ShowRod2 by name. count picks the target, and isCollide locks the mouse
 * handlers while a placement plays out. Once both rods are shown, onComplete raises Screw and
 * removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalRod : MonoBehaviour
{
    Vector3 screenPoint;
    /// <summary>
    /// The gap between the rod's position and the cursor's world point at mouse down. It is added
    /// back during the drag so the rod keeps its grab point instead of jumping its pivot to the
    /// cursor.
    /// </summary>
    Vector3 offset;

    public GameObject Pointer1, Rod1, Rod2, Hole1, Hole2, UpperBone, LowerBon, Holes,Screw,ToolParticle;
    /// <summary>
    /// isDrag stops the drag handler once a placement tween has begun. isCollide blocks mouse down
    /// and up until ShowRod1 or ShowRod2 clears it.
    /// </summary>
    bool isDrag,isCollide;
    /// <summary>
    /// The current target: 1 means Hole1 and 2 means Hole2.
    /// </summary>
    int count = 1;

    void OnMouseDown()
    {
        if (isCollide == false)
        {
            ToolParticle.SetActive(false);
            // Clearing isDrag here is what allows the second placement, because ShowRod1 clears
            // only isCollide.
            isDrag = false;

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 0.5f));
            gameObject.GetComponent<Animator>().enabled = false;

            if (count == 1)
            {
                Pointer1.SetActive(true);
                Pointer1.transform.position = Hole1.transform.position;
            }

            if (count == 2)
            {
                Pointer1.SetActive(true);
                Pointer1.transform.position = Hole2.transform.position;
            }
        }
    }

    void OnMouseUp()
    {
        if (isCollide == false)
        {
            // A drop that missed the hole sends the rod back to its rest point and restores the
            // idle animation.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.GetComponent<Animator>().enabled = true;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f));
            Pointer1.SetActive(false);
        }
    }




    public void ShowRod1()
    {
        // iTween calls this by name when the Hole1 tween ends. The rod is reset to full scale at y
        // -8.22 so it can slide up again for the next hole, while Rod1 stands in as the placed
        // rod.
        gameObject.transform.localScale = new Vector3(1, 1, 1);

        gameObject.transform.position = new Vector3(0, -8.22f, 0);


        Rod1.SetActive(true);

        // At count 1, Rod2 is still inactive, so the rod returns and count becomes 2, which aims
        // the next press at Hole2. If Rod2 is already shown, both rods are in place and the step
        // finishes.
        if (Rod2.activeSelf == false)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", -4f, "time", 0.3f));
            gameObject.GetComponent<Animator>().enabled = true;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f));
            isCollide = false;
            count = count + 1;
        }
        else
        {
            onComplete();
        }

    }

    public void ShowRod2()
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);

        gameObject.transform.position = new Vector3(0, -8.22f, 0);

        Rod2.SetActive(true);

        if (Rod1.activeSelf == false)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", -4f, "time", 0.3f));
            gameObject.GetComponent<Animator>().enabled = true;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f));
            isCollide = false;
            count = count + 1;
        }
        else
        {
            onComplete();
        }


    }

    void OnMouseDrag()
    {
        if (isDrag == true)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;


        // A hit on Hole1 leaves count at 1, so the Hole2 check cannot also fire in the same frame.
        if (Rod1.activeSelf == false && count == 1)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Hole1.GetComponent<BoxCollider>().bounds))
            {

                iTween.MoveTo(gameObject, iTween.Hash("x", 0.3765533f, "y", 0.3765533f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowRod1"));
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                isDrag = true;
                isCollide = true;
                Pointer1.SetActive(false);
            }
        }

        if (Rod2.activeSelf == false && count == 2)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Hole2.GetComponent<BoxCollider>().bounds))
            {

                iTween.MoveTo(gameObject, iTween.Hash("x", -0.01067906f, "y", 0.3765533f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowRod2"));
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                isDrag = true;
                isCollide = true;
                Pointer1.SetActive(false);
            }
        }




    }

    void onComplete()
    {

        if (GameManager.Instance.isMute == false)
        {

            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        ToolParticle.SetActive(true);
        

        // Hides each child of Holes and turns off its collider, so no target is left for later
        // drags.
        for (int i = 0; i < Holes.transform.childCount; i++)
        {
            Holes.transform.GetChild(i).gameObject.SetActive(false);
            Holes.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
        }
        


        iTween.MoveTo(Screw, iTween.Hash("y", -4f, "time", 0.3f));
        Destroy(this.GetComponent<DragSpinalRod>());
    }
}

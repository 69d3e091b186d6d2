/*
 * Runs a six-screw step that reuses one draggable screw for every slot. count, from 1 to 6, picks
 * child count-1 of ScrewAfterPlacing as the target: mouse down shows Pointer there, and dragging
 * follows the cursor. On collider overlap the screw tweens onto that child, and iTween calls
 * setGameobjectScale by name. setGameobjectScale shows the placed screw, then either sends the
 * draggable screw back, with OpenDrag raising count when that tween ends, or on the sixth slot
 * calls onComplete. onComplete brings in ScrewDriver and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalScrew : MonoBehaviour
{

    Vector3 screenPoint;
    Vector3 offset;

    public GameObject ScrewAfterPlacing, Pointer, ScrewAfterPick,
        ScrewDriver,ToolParticle;

    /// <summary>
    /// isDrag stops the drag handler after a hit and is cleared only on the next mouse down.
    /// iscollide blocks mouse down and up from the hit until OpenDrag runs.
    /// </summary>
    bool isDrag,iscollide;
    /// <summary>
    /// The slot number, counted from 1; slot n uses child n-1, so ScrewAfterPlacing needs at least
    /// six children.
    /// </summary>
    int count = 1;

    void OnMouseDown()
    {
        if (iscollide == false)
        {
           
            ToolParticle.SetActive(false);
            // This reset is needed because OpenDrag clears only iscollide; without it the drag
            // handler would stay shut after the first screw.
            isDrag = false;

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // For any count from 1 to 6, the branch below overwrites this fixed position.
            Pointer.transform.position = new Vector3(-0.31f, -0.28f, 0);
            // While the screw is held, its own mesh is hidden and ScrewAfterPick is shown;
            // OnMouseUp reverses this after a miss.
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            ScrewAfterPick.SetActive(true);
            gameObject.GetComponent<Animator>().enabled = false;


            // Each branch puts Pointer over the slot the next drop must hit; for example, count 3
            // points at child 2.
            if (count == 1)
            {

                Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position;
                Pointer.SetActive(true);
            }

            if (count == 2)
            {

                Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position;
                Pointer.SetActive(true);
            }

            if (count == 3)
            {

                Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position;
                Pointer.SetActive(true);
            }

            if (count == 4)
            {

                Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position;
                Pointer.SetActive(true);
            }

            if (count == 5)
            {

                Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position;
                Pointer.SetActive(true);
            }

            if (count == 6)
            {

                Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position;
                Pointer.SetActive(true);
            }
        }
    }




    void OnMouseUp()
    {
        if (iscollide == false)
        {
            // A miss sends the screw back to its rest point at y -4.0211 and restores the mesh,
            // the animator and the hidden pointer.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            ScrewAfterPick.SetActive(false);
            gameObject.GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    /// <summary>
    /// iTween calls this when the screw reaches its slot. The draggable screw is reset to full
    /// scale at y -8, and the child for the current count is shown as the placed screw.
    /// </summary>
    public void setGameobjectScale()
    {

        gameObject.transform.localScale = new Vector3(1, 1, 1);

        gameObject.transform.position = new Vector3(0, -8, 0);

        // For counts 1 to 5 the return tween ends in OpenDrag. At count 6 the screw does not
        // return, and the step finishes below.
        if (count < 6)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.5f,
             "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
        }

        if (count == 1)
        {
            ScrewAfterPlacing.transform.GetChild(0).gameObject.SetActive(true);

        }

        if (count == 2)
        {
            ScrewAfterPlacing.transform.GetChild(1).gameObject.SetActive(true);

        }

        if (count == 3)
        {
            // From the third slot on, the draggable screw is turned 180 degrees about z, and no
            // step in this class sets the rotation again.
            iTween.RotateTo(gameObject, iTween.Hash("z", 180f, "time", 0.5f));
            ScrewAfterPlacing.transform.GetChild(2).gameObject.SetActive(true);

        }

        if (count == 4)
        {
            ScrewAfterPlacing.transform.GetChild(3).gameObject.SetActive(true);

        }

        if (count == 5)
        {

            ScrewAfterPlacing.transform.GetChild(4).gameObject.SetActive(true);

        }

        // The sixth placement shows the last child and ends the step.
        if (count == 6)
        {
            ScrewAfterPlacing.transform.GetChild(5).gameObject.SetActive(true);
            onComplete();

        }
    }



    /// <summary>
    /// This runs only when the 0.5 second return tween ends, so until then iscollide keeps the
    /// mouse locked and count keeps its old value. For example, after the first screw, count goes
    /// from 1 to 2 only here, and the next press points at child 1.
    /// </summary>
    public void OpenDrag()
    {
        iscollide = false;
        gameObject.GetComponent<Animator>().enabled = true;

        count = count + 1;
    }

    /// <summary>
    /// Runs on every frame of a drag; once a hit sets isDrag, the method returns early, so each
    /// placement tween starts only once.
    /// </summary>
    void OnMouseDrag()
    {
        if (isDrag == true)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;


        // A hit does not change count, so only the branch for the current count can match, and at
        // most one placement starts per frame.
        if (count == 1)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(
               ScrewAfterPlacing.transform.GetChild(0).GetComponent<BoxCollider>().bounds))
            {
                // The screw shrinks to half size as it tweens over 0.5 seconds to the world x and
                // y of the slot child; setGameobjectScale restores full scale.
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(gameObject, iTween.Hash("x", ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position.x, "y",
                ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "setGameobjectScale"));

                Pointer.SetActive(false);
                // The placing sound plays on the hit unless GameManager.Instance.isMute is set.
                if (GameManager.Instance.isMute == false)
                {

                    SoundEffectHelper.Instance.ScrewPlacingSound();
                }


                // Both flags lock input until OpenDrag runs; after the sixth slot, onComplete
                // removes the component instead.
                iscollide = true;
                isDrag = true;

                
            }
        }

        if (count == 2)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(
                ScrewAfterPlacing.transform.GetChild(1).GetComponent<BoxCollider>().bounds))
            {
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                iTween.MoveTo(gameObject, iTween.Hash("x", ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position.x, "y",
                ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "setGameobjectScale"));



                Pointer.SetActive(false);
                if (GameManager.Instance.isMute == false)
                {

                    SoundEffectHelper.Instance.ScrewPlacingSound();
                }
                iscollide = true;
                isDrag = true;
            }
        }

        if (count == 3)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(
                ScrewAfterPlacing.transform.GetChild(2).GetComponent<BoxCollider>().bounds))
            {
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                iTween.MoveTo(gameObject, iTween.Hash("x", ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position.x, "y",
                ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "setGameobjectScale"));



                Pointer.SetActive(false);
                if (GameManager.Instance.isMute == false)
                {

                    SoundEffectHelper.Instance.ScrewPlacingSound();
                }
                iscollide = true;
                isDrag = true;
            }
        }

        if (count == 4)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(
                ScrewAfterPlacing.transform.GetChild(3).GetComponent<BoxCollider>().bounds))
            {
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                iTween.MoveTo(gameObject, iTween.Hash("x", ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position.x, "y",
                ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "setGameobjectScale"));

                Pointer.SetActive(false);
                if (GameManager.Instance.isMute == false)
                {

                    SoundEffectHelper.Instance.ScrewPlacingSound();
                }

                iscollide = true;
                isDrag = true;
            }
        }

        if (count == 5)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(
                ScrewAfterPlacing.transform.GetChild(4).GetComponent<BoxCollider>().bounds))
            {
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                iTween.MoveTo(gameObject, iTween.Hash("x", ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position.x, "y",
                ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "setGameobjectScale"));


                Pointer.SetActive(false);
                if (GameManager.Instance.isMute == false)
                {

                    SoundEffectHelper.Instance.ScrewPlacingSound();
                }
                iscollide = true;
                isDrag = true;
            }
        }

        if (count == 6)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(
                ScrewAfterPlacing.transform.GetChild(5).GetComponent<BoxCollider>().bounds))
            {
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                iTween.MoveTo(gameObject, iTween.Hash("x", ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position.x, "y",
                ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "setGameobjectScale"));


                Pointer.SetActive(false);
                if (GameManager.Instance.isMute == false)
                {

                    SoundEffectHelper.Instance.ScrewPlacingSound();
                }
                iscollide = true;
                isDrag = true;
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
        
        // ScrewDriver moves to (0, -4), the point this screw returned to between slots, while the
        // screw moves to (-1.110303, -8).
        iTween.MoveTo(ScrewDriver, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));

        iTween.MoveTo(gameObject, iTween.Hash("x", -1.110303f, "y", -8f, "time", 0.3f));

        // Removing the component ends all mouse handling for the screw.
        Destroy(this.GetComponent<DragSpinalScrew>());
    }
}

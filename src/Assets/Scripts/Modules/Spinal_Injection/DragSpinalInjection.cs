/*
 * Drives a two-stage syringe tool by mouse. Dragging the empty syringe onto the Bottle starts an
 * iTween chain in which each tween names the next method in its oncomplete (FillInjection,
 * FillWithMedic, MoveToOriginalPosition, OpenDrag); the chain fills the syringe and parks it
 * again. Dragging the filled syringe so its body touches the cotton area starts a second chain
 * (injectPatient, MoveToTray, onComplete) that empties the syringe, fades the cotton in Update and
 * then removes this component. The Filler's y scale tells which stage is active, and the isDrag
 * and iscollide flags lock out mouse input while a chain runs.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalInjection : MonoBehaviour
{
    private Vector3 screenPoint;

    /// <summary>
    /// Difference between the syringe's position and the cursor's world point at press time.
    /// OnMouseDrag adds it back so the grab point stays under the cursor and the pivot does not
    /// snap to it.
    /// </summary>
    private Vector3 offset;
    public GameObject
        InjectionAfterPick,
        Bottle,
        Pullar,
        Filler,
        CottonEffect,
        Pointer,
        InjectionBody,
        Injection,
        Marker,
        ToolParticle;
    /// <summary>
    /// isDrag stops OnMouseDrag once a scripted move starts. iscollide blocks press and release
    /// until OpenDrag clears it after filling. isFill, once injectPatient sets it, makes Update
    /// fade the cotton sprite.
    /// </summary>
    private bool
        isDrag,
        isFill,
        iscollide;

    private void OnMouseDown()
    {
        // Presses are ignored while a scripted chain runs. After filling, OpenDrag clears
        // iscollide so the second pick is accepted, and clearing isDrag here re-arms dragging.
        if (iscollide != true)
        {
            isDrag = false;

            ToolParticle.SetActive(false);

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            // The static syringe is hidden and its idle Animator stopped while InjectionAfterPick
            // shows the held version. OnMouseUp restores them only in the empty case.
            gameObject.GetComponent<MeshRenderer>().enabled = false;

            gameObject.GetComponent<Animator>().enabled = false;

            InjectionAfterPick.SetActive(true);

            // A filled syringe (Filler y scale exactly 1) is being picked up from its pulsing rest
            // pose. The ping-pong ScaleTo from OpenDrag or StartAnim is stopped first; otherwise
            // it would keep fighting the tween back to scale 1.
            if (Filler.transform.localScale.y == 1)
            {

                iTween.Stop(gameObject, "ScaleTo");


                iTween.ScaleTo(gameObject, iTween.Hash(
                                                        "x", 1.0f,
                                                         "y", 1.0f,
                                                         "time", 0.3f));
                // Each isScene layout has its own tilt. The same 130/300 pair is used again in
                // OnMouseDrag for the approach to the patient.
                if (GameManager.Instance.isScene)
                {
                    iTween.RotateTo(gameObject, iTween.Hash(
                                                        "z", 130f,
                                                        "time", 0.3f));
                }
                else
                {
                    iTween.RotateTo(gameObject, iTween.Hash(
                                                        "z", 300f,
                                                        "time", 0.3f));
                }
                Pointer.SetActive(true);
            }
        }

    }


    /// <summary>
    /// Second step of the fill chain started in OnMouseDrag. It drops the syringe 0.5 units from
    /// its current height, for example from y -1.8 to -2.3, and iTween then calls FillWithMedic by
    /// name, so renaming any chained method breaks the sequence.
    /// </summary>
    public void FillInjection()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
                                                   "y", gameObject.transform.position.y + (-0.5f),
                                                   "time", 0.7f,
                                                   "easetype", iTween.EaseType.linear,
                            "oncompletetarget", gameObject,
                            "oncomplete", "FillWithMedic"));
    }
    /// <summary>
    /// Plays the fill sound and, over the same second, raises the Pullar 0.8 units while growing
    /// Filler's y scale to 1. Reaching 1 is what switches OnMouseDown, OnMouseUp and OnMouseDrag
    /// into their filled branches.
    /// </summary>
    public void FillWithMedic()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;


        iTween.MoveTo(Pullar, iTween.Hash(
                                                  "y", Pullar.transform.position.y + 0.8f,
                                                  "time", 1f,
                                                  "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(Filler, iTween.Hash(
                                                   "y", 1f,
                                                   "time", 1f,
                                                   "easetype", iTween.EaseType.linear,
                            "oncompletetarget", gameObject,
                            "oncomplete", "MoveToOriginalPosition"));

    }
    /// <summary>
    /// Ends the fill: stops the sound, sends the Bottle down to y -9, turns the syringe to 90 or
    /// 270 degrees by isScene, and brings it to the rest spot (0, -4.197214) before OpenDrag
    /// re-enables input.
    /// </summary>
    public void MoveToOriginalPosition()
    {


        gameObject.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(Bottle, iTween.Hash(
                                                     "y", -9.0f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.linear));

        if (GameManager.Instance.isScene == true)
        {
            iTween.RotateTo(gameObject, iTween.Hash(
                                                     "z", 90.0f,
                                                     "time", 1.0f,
                                                     "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.RotateTo(gameObject, iTween.Hash(
                                                  "z", 270f,
                                                  "time", 1.0f,
                                                  "easetype", iTween.EaseType.linear));
        }
        iTween.MoveTo(gameObject, iTween.Hash(
                                                   "x", 0f,
                                                   "y", -4.197214f,
                                                   "time", 1f,
                                                   "easetype", iTween.EaseType.linear,
                                    "oncompletetarget", gameObject,
                                    "oncomplete", "OpenDrag"));

    }

    /// <summary>
    /// Snaps to scale 0.6 and pulses between 0.6 and 0.7 to show the filled syringe is ready.
    /// Clearing iscollide here is what lets presses and releases work again after the bottle fill.
    /// </summary>
    public void OpenDrag()
    {
        gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        iscollide = false;
        iTween.ScaleTo(gameObject, iTween.Hash(
                                                         "x", 0.7f,
                                    "y", 0.7f,
                                    "time", 0.5f,
                                    "easetype", iTween.EaseType.linear,
                                    "looptype", iTween.LoopType.pingPong));
    }
    private void OnMouseUp()
    {

        // Releasing does nothing during scripted moves, so a drop on the bottle or the cotton is
        // not undone.
        if (iscollide != true)
        {
            Pointer.SetActive(false);

            // Still empty: the held version is hidden and the original returns to its empty rest
            // spot at x 1.16 with its renderer and idle animation back on.
            if (Filler.transform.localScale.y < 1f)
            {
                InjectionAfterPick.SetActive(false);
                iTween.MoveTo(gameObject, iTween.Hash(
                                                         "x", 1.16f,
                                        "y", -4.197214f,
                                        "time", 0.3f));
                gameObject.GetComponent<MeshRenderer>().enabled = true;

                gameObject.GetComponent<Animator>().enabled = true;
            }
            else
            {
                // Filled: the held version stays shown, and the syringe returns to x 0 at the rest
                // tilt and shrinks to 0.6 before StartAnim resumes the pulse.
                if (GameManager.Instance.isScene == true)
                {
                    iTween.RotateTo(gameObject, iTween.Hash(
                                                        "z", 90f,
                                                        "time", 0.3f));
                }
                else
                {
                    iTween.RotateTo(gameObject, iTween.Hash(
                                                        "z", 270f,
                                                        "time", 0.3f));
                }
                iTween.MoveTo(gameObject, iTween.Hash(
                                                        "x", 0f,
                                        "y", -4.197214f,
                                        "time", 0.3f));
                iTween.ScaleTo(gameObject, iTween.Hash(
                                                          "x", 0.6f,
                                     "y", 0.6f,
                                     "time", 0.3f,
                                     "oncompletetarget", gameObject,
                                     "oncomplete", "StartAnim"));

            }

        }


    }

    /// <summary>
    /// Same ping-pong pulse as OpenDrag but without the snap to 0.6, because the release tween has
    /// just scaled it there.
    /// </summary>
    public void StartAnim()
    {
        iTween.ScaleTo(gameObject, iTween.Hash(
                                                 "x", 0.7f,
                            "y", 0.7f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.linear,
                            "looptype", iTween.LoopType.pingPong));
    }
    /// <summary>
    /// Runs when the syringe reaches the patient. Filler shrinks to 0 while the Pullar pushes in
    /// over one second, its offset mirrored between the layouts (-0.67, -0.57 versus +0.67, +0.40),
    /// and then MoveToTray runs.
    /// </summary>
    public void injectPatient()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        isFill = true;
        if (GameManager.Instance.isScene)
        {
            iTween.MoveTo(Pullar, iTween.Hash(
                                                   "x", Pullar.transform.position.x - 0.67f,
                            "y", Pullar.transform.position.y - 0.57f,
                            "time", 1f,
                            "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Filler, iTween.Hash(
                                                    "y", 0f,
                            "time", 1f,
                            "easetype", iTween.EaseType.linear,
                                    "oncompletetarget", gameObject,
                            "oncomplete", "MoveToTray"));
        }
        else
        {
            // Raised only in the non-isScene layout; onComplete clears it again.
            GameManager.Instance.isInjection = true;
            iTween.MoveTo(Pullar, iTween.Hash(
                                                    "x", Pullar.transform.position.x + 0.67f,
                            "y", Pullar.transform.position.y + 0.40f,
                            "time", 1f,
                            "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Filler, iTween.Hash(
                                                "y", 0f,
                            "time", 1f,
                            "easetype", iTween.EaseType.linear,
                                    "oncompletetarget", gameObject,
                            "oncomplete", "MoveToTray"));

        }



    }
    /// <summary>
    /// Slides the syringe off to x -8, after which onComplete ends the tool. In the isScene layout
    /// the Marker rises to y -4 at the same time; otherwise GameManager is told the injection is
    /// complete.
    /// </summary>
    public void MoveToTray()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash(
                                                   "x", -8f,
                            "time", 1f,
                            "easetype", iTween.EaseType.linear,
                            "oncompletetarget", gameObject,
                            "oncomplete", "onComplete"));

        if (GameManager.Instance.isScene)
        {
            iTween.MoveTo(Marker, iTween.Hash(
                                                               "y", -4f,
                                    "time", 1f,
                                    "easetype", iTween.EaseType.linear));
        }
        else
        {
            GameManager.Instance.isInjectionComplete = true;
        }

    }

    /// <summary>
    /// Each drag frame moves the syringe under the cursor, then tests for the one contact that
    /// matters in the current fill state. The first hit sets isDrag and iscollide, so the scripted
    /// chain starts only once and the user can't move the syringe meanwhile.
    /// </summary>
    void OnMouseDrag()
    {

        if (isDrag == true)
        {
            return;
        }

        // The idle Animator would otherwise keep overwriting the position set below.
        gameObject.GetComponent<Animator>().enabled = false;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // An empty syringe (Filler y below 1) over the Bottle starts the fill chain: tilt to 180,
        // move to (-0.92, -1.8), then FillInjection.
        if (Filler.transform.localScale.y < 1f)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottle.GetComponent<BoxCollider>().bounds))
            {
                isDrag = true;
                iscollide = true;
                iTween.RotateTo(gameObject, iTween.Hash(
                                                              "z", 180f,
                                        "time", 1f,
                                        "easetype", iTween.EaseType.linear));
                iTween.MoveTo(gameObject, iTween.Hash(
                                                           "x", -0.92f,
                                        "y", -1.8f,
                                        "time", 1f,
                                        "easetype", iTween.EaseType.linear,
                                    "oncompletetarget", gameObject,
                                    "oncomplete", "FillInjection"));

            }
        }

        // Only a Filler scaled to exactly 1 counts as filled. This hit test uses InjectionBody's
        // collider against the cotton area, not the syringe's own collider.
        if (Filler.transform.localScale.y == 1f)
        {
            if (InjectionBody.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
            {
                iscollide = true;
                isDrag = true;

                Pointer.SetActive(false);
                if (GameManager.Instance.isScene)
                {
                    iTween.RotateTo(gameObject, iTween.Hash(
                                                            "z", 130f,
                                            "time", 1f,
                                            "easetype", iTween.EaseType.linear));
                }
                else
                {
                    iTween.RotateTo(gameObject, iTween.Hash(
                                                        "z", 300f,
                                        "time", 1f,
                                        "easetype", iTween.EaseType.linear));
                }

                // The target position differs by layout; arrival triggers injectPatient.
                if (GameManager.Instance.isScene)
                {

                    iTween.MoveTo(gameObject, iTween.Hash(
                                                                   "x", 1.25f,
                                                          "y", 0.50f,
                                                          "time", 1f,
                                                          "easetype", iTween.EaseType.linear,
                                            "oncompletetarget", gameObject,
                                            "oncomplete", "injectPatient"));
                }
                else
                {
                    iTween.MoveTo(gameObject, iTween.Hash(
                                                                     "x", -0.20f,
                                                          "y", -2.5f,
                                                          "time", 1f,
                                                          "easetype", iTween.EaseType.linear,
                                            "oncompletetarget", gameObject,
                                            "oncomplete", "injectPatient"));
                }
            }
        }


    }

    /// <summary>
    /// After injection starts, lowers the cotton sprite's alpha by 0.02 per frame while it is above
    /// 0. From full opacity that takes about 50 frames, so the fade's speed depends on frame rate.
    /// </summary>
    void Update()
    {

        if (isFill)
        {
            if (CottonEffect.GetComponent<tk2dSprite>().color.a > 0.0f)
            {
                CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, (CottonEffect.GetComponent<tk2dSprite>().color.a) - 0.02f);
            }
        }

    }
    /// <summary>
    /// Last step, called by iTween after MoveToTray. It plays the completion sound unless muted,
    /// clears isInjection, shows the particle, disables the cotton collider so that area stops
    /// reacting, and removes this component while leaving the GameObject in place.
    /// </summary>
    void onComplete()
    {
        if (GameManager.Instance.isMute == false)
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        GameManager.Instance.isInjection = false;

        ToolParticle.SetActive(true);
        CottonEffect.GetComponent<BoxCollider>().enabled = false;
        Destroy(gameObject.GetComponent<DragSpinalInjection>());

    }

}

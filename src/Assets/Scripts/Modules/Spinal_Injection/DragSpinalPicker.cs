/*
 * Drives a three-stage swab tool by mouse. Dragging the picker onto the cotton swaps in the
 * picker-with-cotton visual. Dragging that onto the Bottle starts an iTween chain
 * (ShowCottonWithMedic, MoveToolUp, MoveToolDown, BackToPosition, OpenDrag) that dips it, then
 * swaps in the picker-with-medicine visual and a progress bar. Rubbing it over the cotton area
 * raises swabProgress, shown in the bar and as the area's alpha, until the alpha goes above 1;
 * then the picker leaves, the Injection tool comes in and the component removes itself. Which of
 * Cotton, PickerWithCotton and PickerWithMedic are active tells the stage.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalPicker : MonoBehaviour
{
    private Vector3 screenPoint;

    private Vector3 offset;

    public GameObject Cotton;
    public GameObject PickerWithCotton;
    public GameObject PickerWithMedic;

    public GameObject Bottle,
        Pointer,
    Injection,
        CottonEffect,
    Detol,
    ToolParticle,
    HandPointer, Pbar;

    /// <summary>
    /// isDrag stops the drag handler once a scripted move starts. iscollide also blocks press and
    /// release until OpenDrag clears it after the dip.
    /// </summary>
    private bool
        isDrag,
        iscollide;
    /// <summary>
    /// Grows by 0.01 per drag frame of swabbing and drives both the progress bar's height and the
    /// cotton area's alpha.
    /// </summary>
    private float
        swabProgress;

    private void OnMouseDown()
    {
        // Ignored during the dip and exit chains. Clearing isDrag re-arms dragging once OpenDrag
        // has cleared iscollide.
        if (iscollide != true)
        {

            ToolParticle.SetActive(false);
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Cotton.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().enabled = false;

            // In the non-isScene layout the hint Pointer is moved onto the cotton area. It is
            // shown only once the picker carries medicine.
            if (GameManager.Instance.isScene == false)
            {
                Pointer.transform.position = CottonEffect.transform.position;
            }

            iTween.ScaleTo(gameObject, iTween.Hash(
                                        "x", 1f,
                                        "y", 1f,
                                        "time", 0.3f));
            if (PickerWithMedic.activeSelf == true)
            {
                Pointer.SetActive(true);
            }

        }

    }
    private void OnMouseUp()
    {
        if (iscollide != true)
        {
            // Returns to x 1.8 before the dip and to x 0 after it, so the rest spot follows the
            // stage.
            if (PickerWithMedic.activeSelf == false)
            {
                iTween.MoveTo(gameObject, iTween.Hash(
                                                    "x", 1.8f,
                                            "y", -4.197214f,
                                            "time", 0.3f));
            }
            else
            {

                iTween.MoveTo(gameObject, iTween.Hash(
                                                    "x", 0f,
                                            "y", -4.197214f,
                                            "time", 0.3f));

            }

            iTween.ScaleTo(gameObject, iTween.Hash(
                                                    "x", 1f,
                                            "y", 1f,
                                            "time", 0.3f));
            Cotton.GetComponent<Animator>().enabled = false;

            // Stops the swab sound in case the button is released over the cotton area, and turns
            // off the hint animations on Cotton and Bottle.
            gameObject.GetComponent<AudioSource>().enabled = false;

            gameObject.GetComponent<Animator>().enabled = true;
            Bottle.GetComponent<Animator>().enabled = false;
            Pointer.SetActive(false);
        }
    }
    /// <summary>
    /// End of the dip chain. It shows the progress bar, swaps in the medicine-soaked picker, sends
    /// the Bottle to y -9 and returns the picker upright to (0, -4.197214), after which OpenDrag
    /// accepts input again.
    /// </summary>
    public void BackToPosition()
    {
        Pbar.SetActive(true);

        Bottle.GetComponent<AudioSource>().enabled = false;
        PickerWithMedic.SetActive(true);
        PickerWithCotton.SetActive(false);

        iTween.MoveTo(Bottle, iTween.Hash(
                                                    "y", -9.0f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.linear));

        iTween.RotateTo(gameObject, iTween.Hash(
                                             "z", 0f,
                               "time", 1f,
                               "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash(
                                                "x", 0f,
                                        "y", -4.197214f,
                                        "time", 1f,
                                        "easetype", iTween.EaseType.linear,
                            "oncompletetarget", gameObject,
                            "oncomplete", "OpenDrag"));
    }
    public void OpenDrag()
    {
        iscollide = false;
        gameObject.GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// Starts the dip. Each step moves relative to the current height, so from the arrival height
    /// of -1.8 the picker goes to -2.3, up to -2.1 and back to -2.3 before BackToPosition.
    /// </summary>
    public void ShowCottonWithMedic()
    {
        Bottle.GetComponent<AudioSource>().enabled = true;
        iTween.MoveTo(gameObject, iTween.Hash(
                                               "y", gameObject.transform.position.y + (-0.5f),
                                               "time", 0.7f,
                                               "easetype", iTween.EaseType.linear,
                               "oncompletetarget", gameObject,
                               "oncomplete", "MoveToolUp"));
    }

    public void MoveToolUp()
    {

        iTween.MoveTo(gameObject, iTween.Hash(
                                           "y", gameObject.transform.position.y + (0.2f),
                                           "time", 0.7f,
                                           "easetype", iTween.EaseType.linear,
                           "oncompletetarget", gameObject,
                           "oncomplete", "MoveToolDown"));
    }

    public void MoveToolDown()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
                                           "y", gameObject.transform.position.y + (-0.2f),
                                           "time", 0.7f,
                                           "easetype", iTween.EaseType.linear,
                           "oncompletetarget", gameObject,
                           "oncomplete", "BackToPosition"));
    }

    void OnMouseDrag()
    {

        if (isDrag == true)
        {
            return;
        }

        gameObject.GetComponent<Animator>().enabled = false;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Stage 1: touching Cotton picks it up. Cotton is hidden and PickerWithCotton shown at
        // once, so the stage 2 test below can fire in the same frame.
        if (PickerWithMedic.activeSelf == false)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds))
            {
                PickerWithCotton.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                HandPointer.SetActive(true);
                Cotton.SetActive(false);
            }
        }
        // Stage 2: over the Bottle, lock input, turn to 90 and move to (-1, -1.8), then start the
        // dip.
        if (Cotton.activeSelf == false && PickerWithCotton.activeSelf == true)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottle.GetComponent<BoxCollider>().bounds))
            {
                isDrag = true;
                iscollide = true;
                HandPointer.SetActive(false);
                Bottle.GetComponent<Animator>().enabled = false;
                iTween.RotateTo(gameObject, iTween.Hash(
                                                                   "z", 90f,
                                        "time", 1f,
                                        "easetype", iTween.EaseType.linear));
                iTween.MoveTo(gameObject, iTween.Hash(
                                                      "x", -1f,
                                        "y", -1.8f,
                                        "time", 1f,
                                        "easetype", iTween.EaseType.linear,
                                "oncompletetarget", gameObject,
                                "oncomplete", "ShowCottonWithMedic"));
            }
        }
        // Stage 3: each drag frame over the cotton area while its alpha is below 1 adds 0.01, for
        // example 0.5 becoming 0.51 in both bar scale and alpha. Moving off the area stops the
        // sound.
        if (PickerWithMedic.activeSelf == true)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                Pointer.SetActive(false);
                if (CottonEffect.GetComponent<tk2dSprite>().color.a < 1f)
                {
                    swabProgress += 0.01f;
                    Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, swabProgress, 1f);
                    CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, swabProgress);
                }
            }
            else
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
            }
        }
        // Swabbing finishes only once the alpha read back goes above 1. The lock flags then keep
        // this exit tween from starting again.
        if (CottonEffect.GetComponent<tk2dSprite>().color.a > 1f)
        {
            isDrag = true;
            iscollide = true;
            iTween.MoveTo(gameObject, iTween.Hash(
                                "x", -7f,
                                 "time", 0.3f,
                                  "easetype", iTween.EaseType.linear,
                                    "oncompletetarget", gameObject,
                                    "oncomplete", "onComplete"));

        }
    }

    /// <summary>
    /// Called by iTween at the end of the exit. It hides the bar, plays the sound unless muted,
    /// lowers Detol to y -2 and brings in the Injection tool (to y 2.48 in the isScene layout, to x
    /// 0 otherwise), then removes this component.
    /// </summary>
    void onComplete()
    {
        Pbar.SetActive(false);

        if (GameManager.Instance.isMute == false)
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        gameObject.GetComponent<AudioSource>().enabled = false;

        ToolParticle.SetActive(true);
        iTween.MoveTo(Detol, iTween.Hash(
                                           "y", -2f,
                               "time", 0.5f,
                               "easetype", iTween.EaseType.linear));

        if (GameManager.Instance.isScene == true)
        {
            iTween.MoveTo(Injection, iTween.Hash(
                                               "y", 2.48f,
                                     "time", 1f,
                                     "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(Injection, iTween.Hash(
                                                "x", 0f,
                        "time", 1f,
                        "easetype", iTween.EaseType.linear));

        }

        Destroy(gameObject.GetComponent<DragSpinalPicker>());

    }

}

/*
 * Lets the user drag a mask onto a marked spot. On contact the Mask object is shown and the
 * dragged item shrinks away, then the Cap and StethoScop tools are brought in with the Cap made
 * clickable, and this component removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalMask : MonoBehaviour
{
    private Vector3 screenPoint;

    private Vector3 offset;

    public GameObject Pointer;
    public GameObject Mask, Cap, StethoScop, ToolParticle;



    /// <summary>
    /// Set once the mask is placed; after that, all three mouse handlers do nothing.
    /// </summary>
    private bool isDrag;


    private void OnMouseDown()
    {
        if (isDrag != true)
        {

            ToolParticle.SetActive(false);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // Places the drop hint at a fixed world position before showing it. OnMouseDrag uses
            // this Pointer's collider as the drop target.
            Pointer.transform.position = new Vector3(-0.5483544f, 1.456585f, 0f);

            iTween.ScaleTo(gameObject, iTween.Hash(
                                                        "x", 1.3f,
                                 "y", 1.3f,
                                 "time", 0.3f));


            gameObject.GetComponent<Animator>().enabled = false;
            Pointer.SetActive(true);
        }


    }
    private void OnMouseUp()
    {
        if (isDrag != true)
        {

            // If the mask is not yet placed, releasing sends it back to (1.05, -4.0211) at normal
            // scale with its idle animation.
            iTween.MoveTo(gameObject, iTween.Hash(
                                                "x", 1.05f,
                                        "y", -4.0211f,
                                        "time", 0.3f));
            iTween.ScaleTo(gameObject, iTween.Hash(
                                                        "x", 1f,
                                 "y", 1f,
                                 "time", 0.3f));

            gameObject.GetComponent<Animator>().enabled = true;

            Pointer.SetActive(false);
        }
    }
    void OnMouseDrag()
    {

        if (isDrag == true)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Setting isDrag here makes later drag frames return early, so the shrink to 0 and
        // onComplete start only once.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            Mask.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash(
                                                 "x", 0.0f,
                         "y", 0.0f,
                         "time", 0.5f,
                                "oncompletetarget", gameObject,
                                "oncomplete", "onComplete"));
            isDrag = true;
        }
    }
    void onComplete()
    {
        if (GameManager.Instance.isMute == false)
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        ToolParticle.SetActive(true);

        iTween.MoveTo(Cap, iTween.Hash(
                                                  "y", -4.0211f,
                         "time", 1f,
                         "easetype", iTween.EaseType.linear));

        iTween.MoveTo(StethoScop, iTween.Hash(
                                                  "y", -4.0211f,
                         "time", 1f,
                         "easetype", iTween.EaseType.linear));

        // Enabling the Cap's Animator and collider hands input over to the next tool before this
        // component is destroyed.
        Cap.GetComponent<Animator>().enabled = true;

        Cap.GetComponent<BoxCollider>().enabled = true;
        Destroy(gameObject.GetComponent<DragSpinalMask>());
    }

}

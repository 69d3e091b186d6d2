/*
 * Lets the user drag a marker over a line of segment sprites, making each touched segment fully
 * opaque. Once the first five are shown, the marker slides away, the Scalpel is brought in and the
 * component removes itself. isDrag is the finished flag that shuts off every mouse handler.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpinalMarker : MonoBehaviour
{
    private Vector3 screenPoint;

    private Vector3 offset;

    public GameObject MarkerAfterPick, MarkerLine;

    public GameObject pointer, Scalpel, ToolParticle;

    private bool isDrag;

    private void OnMouseDown()
    {
        if (isDrag != true)
        {

            ToolParticle.SetActive(false);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            // Stores the offset from cursor to pivot so dragging keeps the grab point under the
            // cursor.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            MarkerAfterPick.SetActive(true);
            pointer.SetActive(true);
        }


    }
    private void OnMouseUp()
    {
        // Once finished, releasing no longer sends the marker back to (0, -4), so the exit tween
        // runs undisturbed.
        if (isDrag != true)
        {

            iTween.MoveTo(gameObject, iTween.Hash(
                                                "x", 0f,
                                        "y", -4f,
                                        "time", 0.3f));
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            MarkerAfterPick.SetActive(false);
            pointer.SetActive(false);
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
        // The hit test uses MarkerAfterPick's collider, not the marker's own. Adding 1 to a
        // touched segment's alpha, for example 0 to 1, reveals it fully in one frame of contact.
        for (int i = 0; i < MarkerLine.transform.childCount; i++)
        {
            if (MarkerAfterPick.GetComponent<BoxCollider>().bounds.Intersects(MarkerLine.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
            {
                pointer.SetActive(false);
                if (MarkerLine.transform.GetChild(i).GetComponent<tk2dSprite>().color.a < 1f)
                {
                    MarkerLine.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, MarkerLine.transform.GetChild(i).GetComponent<tk2dSprite>().color.a + 1);
                }
            }
        }

        // Needs MarkerLine to have at least five children; segments past index 4 are revealed but
        // not needed to finish. isDrag is set after the tweens, so the next drag frame returns
        // early and this block runs once.
        if (MarkerLine.transform.GetChild(0).GetComponent<tk2dSprite>().color.a > 0.99)
        {
            if (MarkerLine.transform.GetChild(1).GetComponent<tk2dSprite>().color.a > 0.99)
            {
                if (MarkerLine.transform.GetChild(2).GetComponent<tk2dSprite>().color.a > 0.99)
                {
                    if (MarkerLine.transform.GetChild(3).GetComponent<tk2dSprite>().color.a > 0.99)
                    {
                        if (MarkerLine.transform.GetChild(4).GetComponent<tk2dSprite>().color.a > 0.99)
                        {

                            iTween.MoveTo(gameObject, iTween.Hash(
                                                              "x", -8f,
                                     "time", 0.3f,
                                    "easetype", iTween.EaseType.linear,
                                    "oncompletetarget", gameObject,
                                    "oncomplete", "onComplete"));

                            iTween.MoveTo(Scalpel, iTween.Hash(
                                                                 "x", 0f,
                                    "y", -4.2f,
                                    "time", 0.3f));

                            isDrag = true;

                        }
                    }
                }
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

        // Disables every segment collider so the line stops reacting once the marker is gone.
        for (int i = 0; i < MarkerLine.transform.childCount; i++)
        {
            MarkerLine.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
        }
        Destroy(gameObject.GetComponent<DragSpinalMarker>());
    }

}

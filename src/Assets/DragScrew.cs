/*
 * Lets the player drag an object onto a pointer marker once for each child of Screw, revealing
 * that child on each hit. OnMouseDown enlarges the held object and places Pointer on the child at
 * index count. OnMouseDrag moves the object until its box meets the pointer's, and OnMouseUp
 * returns it if nothing was hit. A hit parks the object at y -6, then a tween brings it back and
 * calls OpenDrag. After the last child it tweens ScrewDriver in and destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScrew : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Screw;
    public GameObject ScrewDriver;
    public GameObject StarParticle;
    bool isCollide;
    bool isDrag;
    int count;
    private void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            // Screw needs a child at index count here, so it must have at least one child.
            Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);
        }
    }
    private void OnMouseUp()
    {
        if (!isDrag)
        {
            iTween.MoveTo(gameObject, new Vector3(0, -4.13f, 0), .2f);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    private void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isCollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            Screw.transform.GetChild(count).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(0, -6, 0);
            count += 1;
            // Ends when every child is shown: with three children, the third hit raises count to 3
            // and takes the else branch.
            if (count < Screw.transform.childCount)
            {
                gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                iTween.MoveTo(gameObject, iTween.Hash("y", -4.13f, "time", .5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
            }
            else
            {
                StarParticle.SetActive(false);
                StarParticle.SetActive(true);
                iTween.MoveTo(ScrewDriver, iTween.Hash("x", 0f, "time", .5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
               
            }
        }
    }

    public void OpenDrag()
    {
        iTween.MoveTo(gameObject, new Vector3(0, -4.13f, 0), .2f);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.GetComponent<ScaleTo>().enabled = true;
        isCollide = false;
    }
    /// <summary>
    /// Runs from the ScrewDriver tween's oncomplete, which targets this object by method name.
    /// </summary>
    void onComplete()
    {
        Destroy(this.gameObject);
    }
}

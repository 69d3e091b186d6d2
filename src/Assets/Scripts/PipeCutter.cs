/*
 * Drags a cutter to two cut points in turn. count picks the point (0 left, otherwise right) and,
 * after each cut, which child of Lungs drops off screen. isDone stops dragging after a hit, while
 * isCollide locks the mouse handlers until openDrag, which runs when the short downward cut tween
 * ends. After the second cut the tray's second child is shown, the tray slides in, and the cutter
 * and Lungs are destroyed one second later.
 */
using UnityEngine;
 
[RequireComponent(typeof(BoxCollider))]
public class PipeCutter : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Pointer, Lungs, Tray, StarParticles;
    int count;
    bool isDone = false;
    bool isCollide = false;
    void OnMouseDown()
    {
        if (!isCollide)
        {
            // Each new grab clears isDone, because a hit sets it and openDrag resets only
            // isCollide.
            isDone = false;
            screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            gameObject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
            gameObject.GetComponent<ScaleTo>().enabled = false;
            if (count == 0)
            {
                Pointer.transform.position = new Vector3(-0.37f, 1.92f, 0f); 
            }
            else
            {
                Pointer.transform.position = new Vector3(0.37f, 1.92f, 0f); 
            }
            Pointer.SetActive(true);
        }
    } 
 
    void OnMouseUp()
    {
        if (!isCollide)
        {
            iTween.MoveTo(gameObject, new Vector3(0f,-4.11f,0f), 0.2f);
            // The rest pose is tilted 45 degrees; grabbing straightens it to 0.
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }  

    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 cursorScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 currentPos = Camera.main.ScreenToWorldPoint(cursorScreenPoint) + offset;
        transform.position = currentPos;
        // The hit test uses the first child's collider rather than the cutter's own.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDone = true;
            isCollide = true;
            Pointer.SetActive(false);
            if (count == 0)
            {
                // Both branches place the cutter 0.8 right of and 0.8 below the marker, and the
                // second cut also raises the sorting order to 6. For the first marker at (-0.37,
                // 1.92) that is (0.43, 1.12), and the tween then lowers it to 0.82.
                gameObject.transform.position = new Vector3(Pointer.transform.position.x + 0.8f , Pointer.transform.position.y - 0.8f, 0f);
            }
            else
            {
                gameObject.GetComponent<tk2dSprite>().SortingOrder = 6;
                gameObject.transform.position = new Vector3(Pointer.transform.position.x + 0.8f , Pointer.transform.position.y - 0.8f, 0f);
            }
            // openDrag is named by string and must match the method name exactly.
            iTween.MoveTo(gameObject, iTween.Hash("y",gameObject.transform.position.y - 0.3f,"time",0.5f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "openDrag"));
        }
    }

    public void openDrag()
    {
        // count is still 0 or 1 here, so the first cut drops child 0 and the second drops child 1.
        iTween.MoveTo(Lungs.transform.GetChild(count).gameObject, iTween.Hash("y",-10f,"time",1.0f,"easetype", iTween.EaseType.linear));
        // After the first cut the cutter returns to rest, isCollide clears so the next grab is
        // accepted, and count becomes 1.
        if (count == 1)
        {
            onComplete();
        }
        else
        {
            iTween.MoveTo(gameObject, new Vector3(0f,-4.11f,0f), 0.2f);
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            isCollide = false;
            count++;
        }
    }

    public void DestroyObject()
    {
        Destroy(gameObject);
        Destroy(Lungs);
    }

    void onComplete()
    {
        StarParticles.SetActive ( false);
        StarParticles.SetActive (true);
        Tray.transform.GetChild(1).gameObject.SetActive(true);
        iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.5f,"easetype", iTween.EaseType.linear));
        iTween.MoveTo(Tray, iTween.Hash("x",-1.69f,"time",1.0f,"easetype", iTween.EaseType.linear));
        // The delay lets the tray's one-second slide finish before the cutter and Lungs are
        // destroyed.
        Invoke ("DestroyObject", 1f);
    }
}

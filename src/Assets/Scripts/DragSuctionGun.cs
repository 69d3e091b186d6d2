/*
 * Animates suction of two groups of fat pieces, chosen by FatCount 0 and 1 and indexed within each
 * group by count. A press places Pointer at a fixed spot for the current group. A drag that
 * overlaps Pointer locks the gun beside the marker and starts MoveFat after 0.3 s. MoveFat and
 * openDrag then call each other, pulling one piece at a time into the gun. After piece 21 of group
 * 0, the gun is re-armed for group 1. After piece 21 of group 1, onComplete sends the gun away,
 * brings in NextTool and destroys Fat.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSuctionGun : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Pointer;
    public GameObject Fat;
    public GameObject NextTool;
    public GameObject StarParticles;
    int count = 0;
    int FatCount = 0;
    /// <summary>
    /// isDrag stops mouse following after a hit. isCollide ignores presses until group 0 finishes.
    /// </summary>
    bool isDrag = false;
    bool isCollide = false;

    void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            if (FatCount == 0)
            {
                // The marker position is fixed per group: (-0.15, 0.72) for group 0 and (0.35,
                // 1.19) for group 1.
                Pointer.transform.position = new Vector3(-0.15f, 0.72f, 0);
            }
            else if (FatCount == 1)
            {
                Pointer.transform.position = new Vector3(0.35f, 1.19f, 0);
            }
            Pointer.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!(isDrag))
        {
            iTween.MoveTo(this.gameObject, new Vector3(0f, -3.72f, 0f), 0.2f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);

        }
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;


        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects((Pointer.GetComponent<BoxCollider>().bounds)))
        {
            isDrag = true;
            isCollide = true;
            Pointer.SetActive(false);
            // The gun snaps 0.52 units left of the marker before suction starts.
            this.gameObject.transform.position = new Vector3(Pointer.transform.position.x - 0.52f, Pointer.transform.position.y, 0);
            Invoke("MoveFat", 0.3f);

        }
    }
    public void MoveFat()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = true;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // The current piece flies to the gun's position while shrinking to 0 over 0.2 s. The end
        // of the move calls openDrag.
        iTween.MoveTo(Fat.transform.GetChild(FatCount).transform.GetChild(count).gameObject, iTween.Hash("x", this.gameObject.transform.position.x, "y", this.gameObject.transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "openDrag"));
        iTween.ScaleTo(Fat.transform.GetChild(FatCount).transform.GetChild(count).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
    }
    public void openDrag()
    {
        Fat.transform.GetChild(FatCount).transform.GetChild(count).gameObject.SetActive(false);
        // Each group is finished at index 21, so each needs at least 22 children (indices 0 to
        // 21). The check runs after that piece is hidden.
        if(count == 21 && FatCount < 1)
        {
            // count restarts at 0 for group 1, and clearing isCollide lets the next press target
            // the second marker.
            count = 0;
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            FatCount++;
            isCollide = false;
            iTween.MoveTo(this.gameObject, new Vector3(0f, -3.39f, 0f), 0.2f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
        else if(count == 21 && FatCount == 1)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            onComplete();
        }
        else
        {
            count++;
            // The 0.01 s Invoke schedules the next piece on a later frame instead of calling
            // MoveFat from inside the tween callback.
            Invoke("MoveFat", 0.01f);
        }
        

    }
    public void DestroyGameObject()
    {
        Destroy(this.gameObject);
    }
    void onComplete()
    {
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        // The gun slides to x -8 and then destroys itself through DestroyGameObject.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyGameObject"));
        iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Destroy(Fat);
    }
}

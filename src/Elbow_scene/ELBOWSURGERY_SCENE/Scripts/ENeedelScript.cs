/*
 * Runs a stitching step in which the player drags the object onto NeedelPoint to play a scripted
 * stitch. Each stitch swaps the visible WoundS child and returns the object to its rest spot,
 * until six stitches are done and Bandage slides in. OnMouseDown places and shows the target, and
 * OnMouseDrag detects the hit and starts the move. RotateObject follows after a 0.25 s Invoke, and
 * its rotation tween calls onComplete. IsDone blocks presses and releases while a stitch plays.
 */
using UnityEngine;

public class ENeedelScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject Bandage;
    public GameObject NeedelPoint;
    public GameObject WoundS;
    public GameObject Cut;
    /// <summary>
    /// stitchcount indexes WoundS children and starts at 0; count is public and is compared against
    /// the limit of six.
    /// </summary>
    int stitchcount, WoundCount = 1;

    private Vector3 ScreenPoint, Offset;
    public int count;
    bool IsDone, isDragging;
    void Start()
    {

    }
    void Update()
    {


    }

    void OnMouseDown()
    {
        if (IsDone == false)
        {
            if (stitchcount == 0)
            {
                // Only the first target is set relative to Cut. Each hit then moves NeedelPoint
                // 0.6 left, so targets fall at Cut.x + 3.2, Cut.x + 2.6, Cut.x + 2.0 and so on.
                NeedelPoint.transform.position = new Vector3(Cut.transform.position.x + 3.2f, Cut.transform.position.y, 0);
            }
            NeedelPoint.SetActive(true);
            WoundS.SetActive(true);
            IsDone = false;
            isDragging = false;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Keeps the grab point under the cursor while OnMouseDrag follows it.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        if (IsDone == false)
        {
            NeedelPoint.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 50f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0, -4.35f, 0);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        if (isDragging == true)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        if ((gameObject.GetComponent<BoxCollider>().bounds.Intersects(NeedelPoint.GetComponent<BoxCollider>().bounds)))
        {
            // A hit counts only while NeedelPoint's own collider is enabled, not merely when the
            // bounds overlap.
            if (NeedelPoint.GetComponent<BoxCollider>().enabled == true)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                IsDone = true;
                isDragging = true;
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x - 0.6f, NeedelPoint.transform.position.y, 0);
                NeedelPoint.SetActive(false);
                // The object starts 1.5 below and 0.4 right of the shifted target and rises 2
                // units over 0.5 s, with the rotation starting halfway through.
                gameObject.transform.position = new Vector3(NeedelPoint.transform.position.x + 0.4f, NeedelPoint.transform.position.y - 1.5f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y + 2, "time", 0.5f, "easetype", iTween.EaseType.linear));
                Invoke("RotateObject", 0.25f);
            }
        }
    }
    public void RotateObject()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 0.27f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));

    }
    public void onComplete()
    {

        Cut.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
        // Hides the current wound child and shows the next, so WoundS needs a child at every index
        // stitchcount reaches; with count starting at 0, that is up to index 6.
        WoundS.transform.GetChild(stitchcount).gameObject.SetActive(false);
        stitchcount++;
        count++;
        WoundS.transform.GetChild(stitchcount).gameObject.SetActive(true);
        // An exact match, so the end branch runs only on the call where count becomes 6.
        if (count == 6)
        {
            StarParticles.SetActive(false);
            StarParticles.SetActive(true);
            gameObject.SetActive(false);
            Bandage.SetActive(true);
            iTween.MoveTo(Bandage, iTween.Hash("x", 0f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 50f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0, -4.35f, 0);
            // Clearing IsDone re-enables presses; isDragging stays set until the next OnMouseDown
            // clears it.
            IsDone = false;
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }

}

/*
 * Drags a cleaning tool onto four dirt spots, d5 through d8, strictly in that order, and then
 * brings in the old-bone plucker. Only one dirt collider is enabled at a time. Touching it parks
 * the tool beside that spot and shrinks the dirt to nothing over 1.5 s with iTween. The completion
 * callback on this object then clears the locks, enables the next dirt and moves DirtPointer onto
 * it. IsDone blocks press and release handling while a spot is being cleaned, and isDragging stops
 * further drag movement.
 */
using UnityEngine;

public class CleanerScript : MonoBehaviour
{
    public GameObject StarParticles, DirtPointer, OldBonePlucker;
    public GameObject Pbar, d5, d6, d7, d8;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    bool IsDone;
    bool isDragging;
    // Start is called before the first frame update
    void Start()
    {
        d5.GetComponent<BoxCollider>().enabled = true;
        // The progress bar's first child starts with zero height.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1,0,1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        if(IsDone == false)
        {
            DirtPointer.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.500f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Offset is the tool position minus the cursor's world point; OnMouseDrag adds it back
            // so the tool does not jump to the cursor.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
       

    }
    private void OnMouseUp()
    {
        // Skipped while a dirt spot is shrinking, so letting go during cleaning leaves the tool
        // parked; the completion callback returns it to (2.22, -7.87) instead.
        if (IsDone == false)
        {
            DirtPointer.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.500f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);

        }
    }
    private void OnMouseDrag()
    {
        if (isDragging) { return; }
        Vector3 CurScreenpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenpoint) + Offset;
        transform.position = CurPosition;
        // Because only the current dirt's collider is enabled, at most one of these four branches
        // can fire. They differ only in the parking position and the callback name passed to
        // iTween.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d5.GetComponent<BoxCollider>().bounds) && d5.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(4.53f, -3.35f, 0);
            DirtPointer.SetActive(false);
            // oncompletetarget sends the callback to this object, so onComplete here runs when d5
            // reaches zero scale.
            iTween.ScaleTo(d5, iTween.Hash("x", 0f, "y", 0f, "time", 1.5f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete", "oncompletetarget", gameObject));

        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d6.GetComponent<BoxCollider>().bounds) && d6.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(4.13f, -5.7f, 0);
            DirtPointer.SetActive(false);
            iTween.ScaleTo(d6, iTween.Hash("x", 0f, "y", 0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete1", "oncompletetarget", gameObject));

        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d7.GetComponent<BoxCollider>().bounds) && d7.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(4.53f, -8.17f, 0);
            DirtPointer.SetActive(false);
            iTween.ScaleTo(d7, iTween.Hash("x", 0f, "y", 0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete2", "oncompletetarget", gameObject));

        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d8.GetComponent<BoxCollider>().bounds) && d8.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(2.27f, -7.84f, 0);
            DirtPointer.SetActive(false);
            iTween.ScaleTo(d8, iTween.Hash("x", 0f, "y", 0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "onCompleteLast", "oncompletetarget", gameObject));

        }
    }
    /// <summary>
    /// Advances from d5 to d6: it unlocks input, hides d5 and turns off its collider, arms d6, and
    /// returns the tool to rest at scale 0.9.
    /// </summary>
    public void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        DirtPointer.transform.position = d6.transform.position;
        d5.GetComponent<BoxCollider>().enabled = false;
        d5.SetActive(false);
        d6.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.500f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);

    }
    /// <summary>
    /// Advances from d6 to d7 the same way, pointing DirtPointer at d7.
    /// </summary>
    public void onComplete1()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        DirtPointer.transform.position = d7.transform.position;
        d6.GetComponent<BoxCollider>().enabled = false;
        d6.SetActive(false);
        d7.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.500f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);

    }
    /// <summary>
    /// Same hand-off from d7 to d8 as the two callbacks above.
    /// </summary>
    public void onComplete2()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        DirtPointer.transform.position = d8.transform.position;
        d7.GetComponent<BoxCollider>().enabled = false;
        d7.SetActive(false);
        d8.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.500f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);
        IsDone = false;
        isDragging = false;

    }
    /// <summary>
    /// Ends the cleaning stage: the tool is hidden, stars are shown, d8 is removed, and
    /// OldBonePlucker is activated and slid to x 0.18, the rest x the plucker tools return to.
    /// </summary>
    public void onCompleteLast()
        {gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.SetActive(false);
        StarParticles.SetActive(true);
        gameObject.SetActive(false);
        d8.GetComponent<BoxCollider>().enabled = false;
        d8.SetActive(false);
             OldBonePlucker.SetActive(true);
        iTween.MoveTo(OldBonePlucker, iTween.Hash("x",0.18f, "time", 0.7f, "easetype", iTween.EaseType.linear));
    }
}

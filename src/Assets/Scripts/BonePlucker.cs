/*
 * Drives a drag tool that carries three replacement bones, one at a time, from their pickup spots
 * to their target points, and then hands off to a drill. OnMouseDown records the grab offset and
 * shows the tray and hint. OnMouseDrag moves the tool and runs the stage checks. OnMouseUp snaps
 * the tool back to its rest pose if it is released early. The current stage is held only by which
 * BoxCollider is enabled among NewBone1-3 and BonePoint1-3, so each pickup disables its own
 * collider and enables the next target, and each placement enables the next pickup. Child 0 of the
 * tool is its empty look, and children 1 to 3 show it holding bone 1 to 3.
 */
using UnityEngine;

public class BonePlucker : MonoBehaviour
{
    public GameObject StarParticles, BoneHint, BoneAngel;
    public GameObject BonePoint1, BonePoint2, BonePoint3, BonePoint4;
    public GameObject Tray, Bone1, Bone2, Bone3, NewBone1, NewBone2, NewBone3;
    public GameObject Drill;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public bool IsDone;
    int count;
    bool isDragging;
    // Start is called before the first frame update
    void Start()
    {
        // Only NewBone1 starts pickable, and its first child is switched on with it, the same way
        // later stages reveal NewBone2 and NewBone3.
        Tray.SetActive(true);
        NewBone1.GetComponent<BoxCollider>().enabled = true;
        NewBone1.transform.GetChild(0).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
            BoneHint.SetActive(true);
            // Clearing isDragging here re-arms OnMouseDrag, which a completed placement freezes
            // until the next press.
            isDragging = false;
        iTween.MoveTo(Tray, iTween.Hash("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.200f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -10f, "time", 0.200f, "easetype", iTween.EaseType.linear));
        isDragging = false;
        iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.500f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset keeps the grab point under the cursor: with the tool at (0.18, -4.41) and the
        // pointer mapped to (0.5, -4.0), Offset is (-0.32, -0.41), so moving the pointer to (1.0,
        // -3.0) places the tool at (0.68, -3.41).
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        // The ScaleTo component is off while the tool is held and is switched back on whenever the
        // tool returns to rest.
        gameObject.GetComponent<ScaleTo>().enabled = false;

    }
    private void OnMouseUp()
    {
        // A release before the current step finishes returns the tool to (0.18, -4.41), slides the
        // tray back out to x -6, and restores scale 0.8 and zero tilt. The enabled stage collider
        // stays enabled, so the next grab resumes the same step.
        if (IsDone == false)
        {
            iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0.18f, -4.41f);
            gameObject.GetComponent<ScaleTo>().enabled = true;

        }
        if(IsDone == true)
        {
           
        }
    }
    private void OnMouseDrag()
    {
        // Set after each placement so the rest of this held drag does nothing; only a new
        // OnMouseDown clears it.
        if (isDragging) { return; }
        Vector3 CurScreenpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenpoint) + Offset;
        transform.position = CurPosition;
        // Pickup of bone 1: audio plays while a bone is carried, child 1 replaces the empty look,
        // and BonePoint1 becomes the only live target.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(NewBone1.GetComponent<BoxCollider>().bounds) && NewBone1.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            NewBone1.GetComponent<BoxCollider>().enabled = false;
            NewBone1.SetActive(false);
            BonePoint1.SetActive(true);
            BonePoint1.GetComponent<BoxCollider>().enabled = true;
            

        }
        // The checks run top to bottom within one call, so a placement is tested in the same frame
        // as the pickup that enabled it.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePoint1.GetComponent<BoxCollider>().bounds) && BonePoint1.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            isDragging = true;
            Bone1.SetActive(true);
            BonePoint1.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
                iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.200f, "easetype", iTween.EaseType.linear));
                iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.200f, "easetype", iTween.EaseType.linear));
                gameObject.transform.position = new Vector3(0.18f, -4.41f);
                gameObject.GetComponent<ScaleTo>().enabled = true;
            BonePoint1.GetComponent<BoxCollider>().enabled = false;
            BonePoint1.SetActive(false);
            // The next pickup is armed only once bone 1 has been placed.
            NewBone2.GetComponent<BoxCollider>().enabled = true;
            NewBone2.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(NewBone2.GetComponent<BoxCollider>().bounds) && NewBone2.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
            NewBone2.GetComponent<BoxCollider>().enabled = false;
            NewBone2.SetActive(false);
            BonePoint2.SetActive(true);
            BonePoint2.GetComponent<BoxCollider>().enabled = true;
        }
        // Unlike the first placement, this one switches on BonePoint3 together with NewBone3, so
        // BonePoint3 is live before bone 3 is carried.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePoint2.GetComponent<BoxCollider>().bounds) && BonePoint2.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            Bone2.SetActive(true);
            isDragging = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            BonePoint2.GetComponent<BoxCollider>().enabled = false;
            BonePoint2.SetActive(false);
                iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.200f, "easetype", iTween.EaseType.linear));
                iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.200f, "easetype", iTween.EaseType.linear));
                gameObject.transform.position = new Vector3(0.18f, -4.41f);
            BonePoint3.SetActive(true);
            BonePoint3.GetComponent<BoxCollider>().enabled = true;
            NewBone3.GetComponent<BoxCollider>().enabled = true;
            NewBone3.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
        // Picking up bone 3 also hides the tray for the rest of the sequence.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(NewBone3.GetComponent<BoxCollider>().bounds) && NewBone3.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(3).gameObject.SetActive(true);

            NewBone3.GetComponent<BoxCollider>().enabled = false;
            NewBone3.SetActive(false);
            BonePoint3.SetActive(true);
            BonePoint3.GetComponent<BoxCollider>().enabled = true;
            Tray.SetActive(false);

        }
        // The child 3 check stops BonePoint3, which has been enabled since the second placement,
        // from accepting the tool before bone 3 is picked up.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePoint3.GetComponent<BoxCollider>().bounds) && BonePoint3.GetComponent<BoxCollider>().enabled && gameObject.transform.GetChild(3).gameObject.activeSelf)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            isDragging = true;
            gameObject.transform.GetChild(3).gameObject.SetActive(false);
            Bone3.SetActive(true);
            BonePoint3.GetComponent<BoxCollider>().enabled = false;
            BonePoint3.SetActive(false);
             // Final step: the drill slides to x 0, BoneAngel's collider is enabled, stars play
             // and the tool deactivates itself.
             iTween.MoveTo(Drill, iTween.Hash("x",0f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0.18f, -4.41f);
                BoneAngel.GetComponent<BoxCollider>().enabled = true;
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
        }
      
    }
   /// <summary>
   /// Stops BoneAngel's audio, shows the stars and hides the tool.
   /// </summary>
   public void onComplete()
    {
        BoneAngel.GetComponent<AudioSource>().enabled = false;
        StarParticles.SetActive(true);
        gameObject.SetActive(false);
    }
}

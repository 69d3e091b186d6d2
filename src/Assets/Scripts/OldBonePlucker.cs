/*
 * Drag tool that lifts three old bones, OldBone1 to OldBone3 in order, and drops each one onto the
 * tray, after which it hands over to Plucker. Picking up a bone swaps the tool's child 0 for child
 * 1, 2 or 3 and stores in count which tray slot the drop should fill. Dropping on the tray shows
 * Tray child count, enables the next bone's collider and returns the tool to rest. The next target
 * is the bone whose collider is enabled, starting with OldBone1 in Start. After the third drop the
 * tray slides away with onComplete requested as its callback.
 */
using UnityEngine;

public class OldBonePlucker : MonoBehaviour
{
    public GameObject StarParticles, OldBonePointer, Plucker;
    public GameObject Tray;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public GameObject OldBone1, OldBone2, OldBone3;
    public int count;
    bool IsDone;
    bool isDragging;
    // Start is called before the first frame update
    void Start()
    {
        OldBone1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        if (IsDone == false)
        {
            // Each press slides the tray in to x -1.74, tilts the tool by -20 degrees and re-arms
            // dragging.
            iTween.MoveTo(Tray, iTween.Hash("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            isDragging = false;
            OldBonePointer.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.200f, "easetype", iTween.EaseType.linear));
           iTween.RotateTo(gameObject, iTween.Hash("z", -20f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
          gameObject.GetComponent<ScaleTo>().enabled = false;
        }

    }
    private void OnMouseUp()
    {
        // Early release: the tray retreats to x -6 and the tool returns to (0.18, -4.41) at scale
        // 0.8. The current pickup state is kept, so the step resumes on the next press.
        if (IsDone == false)
        {
            OldBonePointer.SetActive(false);
            iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0.18f, -4.41f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
        if (IsDone == true)
        {

        }
    }
    private void OnMouseDrag()
    {
        if (isDragging) { return; }
        Vector3 CurScreenpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenpoint) + Offset;
        transform.position = CurPosition;

        // count is left untouched in this branch, so the tray drop for bone 1 needs count to still
        // be 0.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(OldBone1.GetComponent<BoxCollider>().bounds) && OldBone1.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            // The pointer is parked at the next bone's spot while hidden, and OnMouseDown shows it
            // again on the next press.
            OldBonePointer.transform.localPosition = new Vector3(-1.99f, 1.46f, 0);
            OldBonePointer.SetActive(false);
            iTween.MoveTo(Tray, iTween.Hash("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            OldBone1.SetActive(false);
            OldBone1.GetComponent<BoxCollider>().enabled = false;
            // Enabling the tray collider makes the drop branch below reachable.
            Tray.GetComponent<BoxCollider>().enabled = true;
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(OldBone2.GetComponent<BoxCollider>().bounds) && OldBone2.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            OldBonePointer.transform.localPosition = new Vector3(-2.27f, -1.02f, 0);
            OldBonePointer.SetActive(false);
            iTween.MoveTo(Tray, iTween.Hash("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
            OldBone2.GetComponent<BoxCollider>().enabled = false;
            OldBone2.SetActive(false);
            Tray.GetComponent<BoxCollider>().enabled = true;
            count = 1;
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(OldBone3.GetComponent<BoxCollider>().bounds) && OldBone3.GetComponent<BoxCollider>().enabled)
        {gameObject.GetComponent<AudioSource>().enabled = true;
            OldBonePointer.SetActive(false);
            iTween.MoveTo(Tray, iTween.Hash("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(3).gameObject.SetActive(true);
            OldBone3.GetComponent<BoxCollider>().enabled = false;
            OldBone3.SetActive(false);
            Tray.GetComponent<BoxCollider>().enabled = true;
            count = 2;
        }
        // Requiring child 0 to be hidden means the tool drops only while it holds a bone. The tray
        // collider stays enabled between drops, so this test stops an empty tool from triggering a
        // drop.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && Tray.GetComponent<BoxCollider>().enabled && gameObject.transform.GetChild(0).gameObject.activeSelf == false)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            // Tray children 0, 1 and 2 are the placed bones, so count picks which one appears: 0
            // after bone 1, 1 after bone 2, 2 after bone 3.
            Tray.transform.GetChild(count).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            gameObject.transform.GetChild(3).gameObject.SetActive(false);
            Tray.GetComponent<BoxCollider>().enabled = true;
            // count 0 arms OldBone2 and count 1 arms OldBone3; count 2 ends the stage.
            if(count == 0)
            {
                OldBone2.GetComponent<BoxCollider>().enabled = true;

            }
            if (count == 1)
            {
                OldBone3.GetComponent<BoxCollider>().enabled = true;

            }
            if (count == 2)
            {
                OldBonePointer.SetActive(false);
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
                Plucker.SetActive(true);
                iTween.MoveTo(Plucker, iTween.Hash("x", 0.18f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                // The tray moves to x -5 with onComplete requested on this object.
                iTween.MoveTo(Tray, iTween.Hash("x", -5, "time", 0.7f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete", "oncompletetarget", gameObject));

            }
            gameObject.GetComponent<BoxCollider>().enabled = true;
            // isDragging freezes the tool for the rest of this held drag, so it cannot pick up the
            // next bone until it is released and pressed again.
            isDragging = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0.18f, -4.41f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.200f, "easetype", iTween.EaseType.linear));
            gameObject.GetComponent<ScaleTo>().enabled = true;

        }
     
      }
    /// <summary>
    /// Hides the pointer and the tray; it is requested as the completion callback of the final tray
    /// slide.
    /// </summary>
    public void onComplete()
    {
        OldBonePointer.SetActive(false);
        Tray.SetActive(false);
    }
}

/*
 * Drives a drag-to-tray pickup sequence: the player drags this picker over three items in turn and
 * drops each one onto a tray. Start arms only the first item's collider, and each delivery to the
 * tray arms the next item. The private count records which item is held, so the matching tray
 * child can be shown. Pressing slides the tray in, and releasing slides it out and snaps the
 * picker back. The third delivery ends the sequence with star particles and the ice cubes.
 */
using UnityEngine;

public class PickerCleaning : MonoBehaviour {

    public GameObject StarParticles;
	public GameObject IceCubes;
    public GameObject Tray;

    public GameObject PickerStuff1;
    public GameObject PickerStuff2;
    public GameObject PickerStuff3;

    private Vector3 ScreenPoint;
    private Vector3 Offset;

    public bool IsDone=false;
    /// <summary>
    /// Index of the held item and of the tray child shown when it is delivered: 0 for PickerStuff1,
    /// 1 for PickerStuff2 and 2 for PickerStuff3. It only changes when a new item is picked, so
    /// after a delivery it still holds the last item's index.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// Set after a delivery to freeze the picker for the rest of that drag; OnMouseDown clears it,
    /// so the next press can move the picker again.
    /// </summary>
    private bool isDragging=false;
	// Use this for initialization
	void Start () {
        // Only the first item starts out pickable; the tray branch of OnMouseDrag enables the
        // later ones one at a time.
        PickerStuff1.GetComponent<BoxCollider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnMouseDown()
    {
        // Slides the tray into view while the picker is held; OnMouseUp slides it back out to x =
        // -5.
        iTween.MoveTo(Tray, iTween.Hash("x", -1.78f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        isDragging = false;
        iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
         
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        gameObject.GetComponent<ScaleTo>().enabled = false;
        // Gap between the cursor's world point and the picker's position. OnMouseDrag adds it
        // back, so the picker keeps its grab point instead of jumping its pivot onto the cursor.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        // Every release snaps the picker back to this rest spot. Child 1 is left as it is, so an
        // item that was picked but not delivered can still be dropped on the tray during the next
        // drag.
        gameObject.transform.position = new Vector3(2.48f, -3.25f);
        iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        if (IsDone == false) {
            iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        }
        if (IsDone == true) {
        }
        gameObject.GetComponent<ScaleTo>().enabled = true;
    }
    void OnMouseDrag()
    {

        if (isDragging == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f) ;
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // An item can only be picked while its collider is enabled, and disabling it here makes
        // each pick one-shot. Hiding child 0 and showing child 1 is what the tray check below
        // requires; the first item leaves count unchanged at 0.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff1.GetComponent<BoxCollider>().bounds) && (PickerStuff1.GetComponent<BoxCollider>().enabled==true) ) {
            gameObject.GetComponent<AudioSource>().enabled=true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
                PickerStuff1.SetActive(false);
                PickerStuff1.GetComponent<BoxCollider>().enabled=false;
        }
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff2.GetComponent<BoxCollider>().bounds) && (PickerStuff2.GetComponent<BoxCollider>().enabled==true)) {
            gameObject.GetComponent<AudioSource>().enabled=true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
			PickerStuff2.GetComponent<BoxCollider>().enabled=false;
			PickerStuff2.SetActive(false);
			// With count at 1, a delivery shows tray child 1 and arms PickerStuff3.
			count=1;
		}
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff3.GetComponent<BoxCollider>().bounds) && (PickerStuff3.GetComponent<BoxCollider>().enabled==true)) {
            gameObject.GetComponent<AudioSource>().enabled=true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
			PickerStuff3.GetComponent<BoxCollider>().enabled=false;
			PickerStuff3.SetActive(false);
			count=2;
		}
        // The tray accepts a drop only while child 1 is active. Example: holding the second item,
        // count is 1, so tray child 1 appears, PickerStuff3's collider is enabled and the picker
        // swaps back to child 0.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && (gameObject.transform.GetChild(1).gameObject.activeSelf==true))
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            Tray.transform.GetChild(count).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            if (count == 0)
            {
                PickerStuff2.GetComponent<BoxCollider>().enabled = true;
            }
            if (count ==1)
            {
                PickerStuff3.GetComponent<BoxCollider>().enabled = true;
            }
            // The third delivery ends the sequence. The picker deactivates itself, but the rest of
            // this method still runs in the same call.
            if (count==2)
            {
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
                IceCubes.SetActive(true);
                iTween.MoveTo(IceCubes, iTween.Hash("x", 2.45f, "y", -3.26f, "time", 1f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(Tray, iTween.Hash("x", -5, "time", 0.7f, "easetype", iTween.EaseType.linear));
            }
            gameObject.GetComponent<BoxCollider>().enabled = true;
            // Freezes the picker for the rest of this drag and parks it at a fixed spot.
            isDragging = true;

            gameObject.transform.position = new Vector3(2.03f, -2.89f);
            iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
}

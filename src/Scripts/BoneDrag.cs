/*
 * Lets the player drag one bone onto a tray. While the bone is held the tray slides in; on release
 * without a hit, the bone snaps back to Xpos, Ypos and the tray slides out. A hit shows the tray
 * child at index child, hides the bone and increments the shared GameManager.BoneCount. The
 * instance whose hit brings that count to 13 hides the clock and pointer and shows the next button
 * and balloon.
 */
using UnityEngine;

public class BoneDrag : MonoBehaviour {
	
	public GameObject NextButton;
	public GameObject BaloonPart;
	public int child ;
	public GameObject Tray;
	Vector3 ScreenPoint; 
	Vector3 Offset ;
	public GameObject Clock;
	public GameObject Pointer;
	public float Xpos;
	public float Ypos;
	public bool IsDone;
	int count;
	bool isDragging;
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void  Update (){
		
	}
	//function for the object drag

	void OnMouseDown()
	{ if (!IsDone) {
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);//Storing Screen POint Where The Mouse Clicked  
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));//Storing Offset
			iTween.MoveTo (Tray, iTween.Hash ("x", -1.7f, "time", 0.7f, "easetype", iTween.EaseType.linear));}
	}

	void OnMouseUp()
	{ if (!IsDone) {
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			gameObject.transform.position = new Vector3 (Xpos, Ypos);
			iTween.MoveTo (Tray, iTween.Hash ("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));}
	}

	void OnMouseDrag()
	{
		// isDragging is set only on a successful drop, so later drag frames on this bone do
		// nothing.
		if(isDragging)
		return;	
		Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + Offset;//cursor's current screen position 
		transform.position = cursorPosition;//Set  cursor position as current obect position
		// The tray's collider must be enabled as well as overlapping for the drop to count.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds)&&Tray.GetComponent<BoxCollider>().enabled)
		{
			IsDone=true;
			isDragging=true;
			gameObject.GetComponent<ScaleTo>().enabled=false;
			Tray.transform.GetChild(child).gameObject.SetActive(true);
			gameObject.GetComponent<BoxCollider>().enabled=false;
			gameObject.SetActive(false);
			GameManager.Instance.BoneCount++;
			// This is an equality test, so only the drop that makes the count exactly 13 ends the
			// round.
			if(GameManager.Instance.BoneCount==13)
			{ 
				iTween.MoveTo (Tray, iTween.Hash ("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
				Clock.SetActive(false);
				NextButton.SetActive(true);
				BaloonPart.SetActive(true);
				Pointer.SetActive(false);
				print("AllBonesPicked");
			}
		}
		
	}
}

/*
 * Drives a two-stage picker drag. First the picker is dragged onto PickerStuff1, which hides its
 * mesh and shows a child carrying a piece; then that child is dragged onto the tray. Pressing
 * slides the tray in and shows the pointer, and releasing before the end snaps the picker to its
 * rest spot and slides the tray out. Finishing shows the tray's first child and calls AllDone
 * after 0.2 seconds, which plays the star particles and slides the tray and picker off while
 * NextTool slides in.
 */
using UnityEngine;

public class BrainPickerDrag : MonoBehaviour {

	Vector3 ScreenPoint; 
	Vector3 Offset;
	public GameObject BoneTexture;
	public GameObject NextButton;
	public GameObject BaloonPart;
	public GameObject SkinAfter;
	public GameObject StarParticles;
	public GameObject BonePieces;
	public GameObject IceCubes;
	public GameObject Tray;
	public GameObject PickerStuff1;
	public GameObject Pointer;
	public GameObject NextTool;
	public bool IsDone;
	int count;
	bool isDragging;
	
	// Use this for initialization
	void Start () {
		// The first-stage target collider is switched on here and switched off once it is hit, so
		// stage one can trigger only once.
		PickerStuff1.GetComponent<BoxCollider>().enabled = true;

	}
	
	// Update is called once per frame
	void  Update (){
		
	}

	void OnMouseDown()
	{   if (!IsDone) {
			iTween.MoveTo (Tray, iTween.Hash ("x", -1.78f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			isDragging = false;
			ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);//Storing Screen POint Where The Mouse Clicked  
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));//Storing Offset
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.SetActive (true);
	
	}
	}
	
	void OnMouseUp()
	{   if (!IsDone) {
			gameObject.transform.position = new Vector3 (0.05f, -3.95f);
			iTween.MoveTo (Tray, iTween.Hash ("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);}
	}
	//Drag object using mouse
	void OnMouseDrag()
	{
		if(isDragging)
			return;	
		Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + Offset;//cursor's current screen position 
		transform.position = cursorPosition;//Set  cursor position as current obect position
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff1.GetComponent<BoxCollider>().bounds)&&PickerStuff1.GetComponent<BoxCollider>().enabled)
		{  

			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled=true;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			SkinAfter.SetActive(false);
			PickerStuff1.SetActive(false);
			PickerStuff1.GetComponent<BoxCollider>().enabled=false;
			BonePieces.SetActive(true);
			Pointer.SetActive(false);
			BoneTexture.SetActive(true);
		}
		// Stage two tests the child's collider, which is enabled in stage one, so touching the
		// tray before the piece is picked up does nothing.
		if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds)&&gameObject.transform.GetChild(0).GetComponent<BoxCollider>().enabled)
		{IsDone=true;
			isDragging=true;
		
			Tray.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			// IsDone is already set, so OnMouseUp will skip its snap-back; the picker is put at
			// the rest spot here instead.
			gameObject.transform.position = new Vector3 (0.05f, -3.95f);
			gameObject.GetComponent<ScaleTo>().enabled=false;
			Invoke("AllDone",0.2f);
		}
	
	}
	public void AllDone(){
		Pointer.SetActive (false);
		StarParticles.SetActive (false);
		// Turning StarParticles off and then on restarts it even if it was already active.
		StarParticles.SetActive (true);
		iTween.MoveTo (Tray, iTween.Hash ("x", -7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (NextTool, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}

}

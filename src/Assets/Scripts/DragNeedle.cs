/*
 * Lets the player drag a needle onto a series of wound stitch points, one child of WoundS at a
 * time, selected by count. Pressing picks the needle up, enlarges and turns it, and shows
 * NeedelPoint. Dragging moves it with the cursor until it overlaps the current stitch's enabled
 * collider; this locks input, snaps the needle to a start spot for that stitch and tweens it
 * across. The tween callback advances count and returns the needle to its rest spot at (2.51,
 * -3.53). After the stitch at count 5, onCompleteLast shows the bandage instead.
 */
using UnityEngine;

public class DragNeedle : MonoBehaviour {

	public GameObject StarParticles;
	public GameObject Bandage;
	public GameObject NeedelPoint;
	public GameObject WoundS;
	public GameObject CloseWound;
	/// <summary>
	/// Offset keeps the grab point under the cursor while dragging.
	/// </summary>
	private Vector3 ScreenPoint, Offset;
	/// <summary>
	/// Index of the current stitch child of WoundS. It runs from 0 to 6, so WoundS needs at least
	/// seven children.
	/// </summary>
	public int count;
	/// <summary>
	/// IsDone is true while a stitch tween runs and blocks press and release handling. isDragging
	/// stops OnMouseDrag from registering the same hit again until the next press.
	/// </summary>
	bool IsDone;
	bool isDragging;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Ignored while a stitch plays. Offset is the needle position minus the cursor's world point,
	/// so the needle doesn't jump on the first drag frame. The ScaleTo component is off while held
	/// and turned back on at release.
	/// </summary>
	void OnMouseDown(){
		if (IsDone == false) {
			NeedelPoint.SetActive (true);
			CloseWound.SetActive (false);
			WoundS.SetActive (true);
			IsDone = false;
			isDragging = false;
			iTween.ScaleTo (gameObject, iTween.Hash("x",1f,"y",1f,"time",0.2f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash("z",90f,"time",0.2f,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
		}
	}

	/// <summary>
	/// Releasing without a hit puts the needle back at its rest spot and tray scale. During a
	/// stitch tween this is skipped, so the needle isn't pulled back mid-stitch.
	/// </summary>
	void OnMouseUp(){
		if (IsDone == false) {
			NeedelPoint.SetActive (false);
			iTween.ScaleTo (gameObject, iTween.Hash("x",0.8f,"y",0.8f,"time",0.2f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash("z",30f,"time",0.2f,"easetype",iTween.EaseType.linear));
			transform.position = new Vector3(2.51f,-3.53f,0);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
		}
	}

	void OnMouseDrag(){
		if (isDragging)
			return;
		Vector3 cursorPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 cursorPosition = Camera.main.ScreenToWorldPoint (cursorPoint) + Offset;
		transform.position = cursorPosition;
		// A hit needs both overlapping bounds and an enabled collider on stitch count. Disabling
		// that collider below makes each stitch register only once.
		if (this.gameObject.GetComponent<BoxCollider> ().bounds.Intersects (WoundS.transform.GetChild (count).gameObject.GetComponent<BoxCollider> ().bounds) && WoundS.transform.GetChild (count).gameObject.GetComponent<BoxCollider> ().enabled == true) {
			gameObject.GetComponent<AudioSource> ().enabled = true;
			IsDone = true;
			isDragging = true;
			WoundS.transform.GetChild (count).gameObject.GetComponent<BoxCollider> ().enabled = false;
			// Each stitch has its own NeedelPoint spot and needle start. The needle then tweens to
			// local x 0.8, or 0.99 and 1.05 for the last two stitches. Only count 5 ends in
			// onCompleteLast.
			if (count == 0) {
				NeedelPoint.transform.position = new Vector3 (1.1f, 1.25f, 0);
				NeedelPoint.SetActive(false);
				gameObject.transform.position = new Vector3 (2.2f, 1.32f, 0);
				iTween.MoveTo(gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",gameObject));
			}
			if (count == 1) {
				NeedelPoint.transform.position = new Vector3 (1.15f, 0.95f, 0);
				NeedelPoint.SetActive(false);
				gameObject.transform.position = new Vector3 (2.22f, 1.06f, 0);
				iTween.MoveTo(gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",gameObject));
			}
			if (count == 2) {
				NeedelPoint.transform.position = new Vector3 (1.22f, 0.66f, 0);
				NeedelPoint.SetActive(false);
				gameObject.transform.position = new Vector3 (2.13f, 0.84f, 0);
				iTween.MoveTo(gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",gameObject));
			}
			if (count == 3) {
				NeedelPoint.transform.position = new Vector3 (1.22f, 0.38f, 0);
				NeedelPoint.SetActive(false);
				gameObject.transform.position = new Vector3 (2.212f, 0.586f, 0);
				iTween.MoveTo(gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",gameObject));
			}
			if (count == 4) {
				NeedelPoint.transform.position = new Vector3 (1.26f, 0.22f, 0);
				NeedelPoint.SetActive(false);
				gameObject.transform.position = new Vector3 (2.235f, 0.327f, 0);
				iTween.MoveTo(gameObject, iTween.Hash("x",0.99f,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",gameObject));
			}
			if (count == 5) {
				NeedelPoint.SetActive(false);
				gameObject.transform.position = new Vector3 (2.406f, 0.063f, 0);
				iTween.MoveTo(gameObject, iTween.Hash("x",1.05f,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onCompleteLast","oncompletetarget",gameObject));
			}
			// Turns the needle to 160 degrees 0.2 s into its 0.5 s move.
			Invoke ("rotateObject", 0.2f);
		}
	}

	public void rotateObject(){
		iTween.RotateTo (gameObject, iTween.Hash ("z", 160f, "time", 0.24f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Hides the finished stitch, shows the next one, enables its collider and resets the needle.
	/// For example, count 2 becomes 3 and child 3 becomes the active target.
	/// </summary>
	public void onComplete(){
		gameObject.GetComponent<AudioSource> ().enabled = false;
		WoundS.transform.GetChild (count).gameObject.SetActive (false);
		count++;
		WoundS.transform.GetChild (count).gameObject.SetActive (true);
		WoundS.transform.GetChild (count).gameObject.GetComponent<BoxCollider> ().enabled = true;
		iTween.ScaleTo (gameObject, iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		transform.position = new Vector3(2.51f,-3.53f,0);
		IsDone = false;
		gameObject.GetComponent<ScaleTo> ().enabled = true;

	}

	/// <summary>
	/// StarParticles is switched off and on so it is activated again even if already active. Child
	/// 6 is shown without enabling its collider. The needle is then hidden as the bandage slides to
	/// x 2.64.
	/// </summary>
	public void onCompleteLast(){
		gameObject.GetComponent<AudioSource> ().enabled = false;
		WoundS.transform.GetChild (count).gameObject.SetActive (false);
		count++;
		WoundS.transform.GetChild (count).gameObject.SetActive (true);
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		gameObject.SetActive (false);
		Bandage.SetActive (true);
		iTween.MoveTo (Bandage, iTween.Hash("x",2.64f,"time",0.7f,"easetype",iTween.EaseType.linear));
	}

}

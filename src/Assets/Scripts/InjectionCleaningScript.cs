/*
 * Runs a three-stage drag in which the tool is dragged onto InjectionPoint1, then InjectionPoint2,
 * then InjectionPoint3. A point reacts only while its collider is enabled. On a hit, dragging is
 * locked, the tool snaps to a fixed spot, the point shrinks away, and child 1 and child 2 animate
 * for one second. That child-1 tween calls onComplete, onComplete1 or onComplete2 on this object,
 * and each callback turns off the finished point and enables the next point's collider. The last
 * callback hides the tool and slides the Lazer object in.
 */
using UnityEngine;

public class InjectionCleaningScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject InjectionPointer;
	public GameObject Lazer;
	public GameObject InjectionPoint1;
	public GameObject InjectionPoint2;
	public GameObject InjectionPoint3;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone = false;
	private bool isDragging =false;
	// Use this for initialization
	void Start () {
		// Only the first point is enabled here. The later points' colliders are switched on by
		// onComplete and onComplete1.
		InjectionPoint1.GetComponent<BoxCollider> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		InjectionPointer.SetActive (true);
		 // OnMouseDrag returns early while isDragging is true, so a fresh press is what lets the
		 // player drag again after a stage hit.
		 IsDone = false;
		isDragging = false;
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", -128.6f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
		this.gameObject.GetComponent<ScaleTo> ().enabled = false;
	}

	void OnMouseUp(){
		// After a hit, IsDone is true, so releasing leaves the tool where the hit placed it. The
		// stage callback returns the tool to its rest spot instead.
		if(IsDone==false){
			InjectionPointer.SetActive (false);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (this.gameObject, iTween.Hash ("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			this.gameObject.transform.position = new Vector3 (2.36f, -3.26f, 0f);
			this.gameObject.GetComponent<ScaleTo> ().enabled = true;
		
		}
	}
	void OnMouseDrag()
	{
		if(isDragging)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + Offset;
		this.gameObject.transform.position = curPosition;
		// Disabling this point's collider below stops the same hit from firing again while the
		// one-second tweens play.
		if (this.gameObject.GetComponent<BoxCollider> ().bounds.Intersects (InjectionPoint1.GetComponent<BoxCollider> ().bounds) && InjectionPoint1.GetComponent<BoxCollider> ().enabled == true) {
			IsDone = true;
			isDragging = true;
			this.gameObject.GetComponent<AudioSource> ().enabled = true;
			InjectionPointer.transform.position = InjectionPoint2.transform.position;
			InjectionPointer.SetActive (false);
			this.gameObject.transform.position = new Vector3 (1.08f, -0.51f, 0f);
			InjectionPoint1.GetComponent<BoxCollider> ().enabled = false;
			iTween.ScaleTo (InjectionPoint1, iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
			// Child 2 moves to local y 1.15 while child 1 scales its Y to -0.84. The oncomplete
			// callback is aimed at this object, so onComplete runs here once the child-1 tween
			// ends.
			iTween.MoveTo (this.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("x", 0f, "y", 1.15f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.ScaleTo (this.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", -0.84f , "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));


		}

		// These are the same steps as for the first point, but the pointer moves onto
		// InjectionPoint3 and onComplete1 follows.
		if (this.gameObject.GetComponent<BoxCollider> ().bounds.Intersects (InjectionPoint2.GetComponent<BoxCollider> ().bounds) && InjectionPoint2.GetComponent<BoxCollider> ().enabled == true) {
			this.gameObject.GetComponent<AudioSource> ().enabled = true;
			IsDone = true;
			isDragging = true;
			InjectionPointer.transform.position = InjectionPoint3.transform.position;
			InjectionPointer.SetActive (false);
			this.gameObject.transform.position = new Vector3 (-1.34f, 0.24f, 0f);
			InjectionPoint2.GetComponent<BoxCollider> ().enabled = false;
			iTween.ScaleTo (InjectionPoint2, iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (this.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("x", 0f, "y", 1.15f, "time", 1f, "easetype", iTween.EaseType.linear,"islocal",true));
			iTween.ScaleTo (this.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", -0.84f, "time", 1f, "easetype", iTween.EaseType.linear,"oncomplete","onComplete1","oncompletetarget",this.gameObject));

		
		}

		if (this.gameObject.GetComponent<BoxCollider> ().bounds.Intersects (InjectionPoint3.GetComponent<BoxCollider> ().bounds) && InjectionPoint3.GetComponent<BoxCollider> ().enabled == true) {
			this.gameObject.GetComponent<AudioSource> ().enabled = true;
			IsDone = true;
			isDragging = true;
			InjectionPointer.SetActive (false);
			this.gameObject.transform.position = new Vector3 ( -0.77f , -4.04f, 0f);
			InjectionPoint3.GetComponent<BoxCollider> ().enabled = false;
			// This point shrinks over 2 seconds while the tool's tweens take 1 second. As a
			// result, onComplete2 deactivates the point before its shrink has finished.
			iTween.ScaleTo (InjectionPoint3, iTween.Hash ("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (this.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("x", 0f, "y", 1.15f, "time", 1f, "easetype", iTween.EaseType.linear,"islocal",true));
			iTween.ScaleTo (this.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", -0.84f , "time", 1f, "easetype", iTween.EaseType.linear,"oncomplete","onComplete2","oncompletetarget",this.gameObject));

		}


	}
	/// <summary>
	/// Advances from point 1 to point 2 and sends the tool back to its idle state.
	/// </summary>
	public void onComplete(){
		this.gameObject.GetComponent<AudioSource> ().enabled = false;
		InjectionPoint1.GetComponent<BoxCollider> ().enabled = false;
		InjectionPoint2.GetComponent<BoxCollider> ().enabled = true;
		// These zero-time tweens return child 2 to local y 0.41 and child 1's Y scale to 0. This
		// undoes the hit animation before the next stage.
		iTween.MoveTo (this.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("x", 0f, "y", 0.41f, "time", 0f, "easetype", iTween.EaseType.linear,"islocal",true));
		iTween.ScaleTo (this.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", 0f , "time", 0f, "easetype", iTween.EaseType.linear));
		InjectionPoint1.SetActive (false);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", -101.9f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		// The tool is placed off to the right at x 5 and slid to x 2.36, the same x that OnMouseUp
		// snaps it to.
		this.gameObject.transform.position = new Vector3 (5f, -3.26f, 0f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 2.36f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		this.gameObject.GetComponent<ScaleTo> ().enabled = true;

	}
	/// <summary>
	/// Does the same reset as onComplete, but it disables point 2 and enables point 3.
	/// </summary>
	public void onComplete1(){
		this.gameObject.GetComponent<AudioSource> ().enabled = false;
		InjectionPoint2.GetComponent<BoxCollider> ().enabled = false;
		InjectionPoint3.GetComponent<BoxCollider> ().enabled = true;
		iTween.MoveTo (this.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("x", 0f, "y", 0.41f, "time", 0f, "easetype", iTween.EaseType.linear,"islocal",true));
		iTween.ScaleTo (this.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", 0f , "time", 0f, "easetype", iTween.EaseType.linear));
		InjectionPoint2.SetActive (false);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", -101.9f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		this.gameObject.transform.position = new Vector3 (5f, -3.26f, 0f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 2.36f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		this.gameObject.GetComponent<ScaleTo> ().enabled = true;
	}

	/// <summary>
	/// Unlike the other two callbacks, this one neither re-enables ScaleTo nor returns the tool,
	/// because the tool object is deactivated here.
	/// </summary>
	public void onComplete2(){
		this.gameObject.GetComponent<AudioSource> ().enabled = false;
		StarParticles.SetActive (true);
		this.gameObject.SetActive (false);
		InjectionPoint3.SetActive (false);
		Lazer.SetActive (true);
		iTween.MoveTo (Lazer, iTween.Hash ("x", 3.5842f, "time", 0.7f, "easetype", iTween.EaseType.linear));
	}

}

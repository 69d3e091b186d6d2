/*
 * Runs a six-stitch suturing step. Each press lifts the needle and shows the wound, and dragging
 * the needle onto the collider of WoundS child number count plays a fixed stitch motion. A stitch
 * snaps the needle to a per-stitch start point, slides it along local x and rotates it; onComplete
 * then advances count to the next child and resets the needle. IsDone blocks input while a stitch
 * plays, and isDragging stops the drag handler until the next press clears it. After the sixth
 * stitch, onCompleteLast hides the needle, shows star particles and slides the bandage in.
 */
using UnityEngine;

public class SoleNeedelScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject Bandage;
	public GameObject NeedelPoint;
	public GameObject WoundS;
	public GameObject CloseWound;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	/// <summary>
	/// Index of the current WoundS child. It runs from 0 to 5 for the stitches and reaches 6 after
	/// the last one, so WoundS needs at least seven children.
	/// </summary>
	public int count;
	bool IsDone;
	bool isDragging;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		// Presses during a stitch animation are ignored, because IsDone stays true until
		// onComplete.
		if (!IsDone) 
		{
			NeedelPoint.SetActive (true);
			CloseWound.SetActive (false);
			WoundS.SetActive (true);
			IsDone = false;
			isDragging = false;
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (this.gameObject, iTween.Hash ("z", 90f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			this.gameObject.GetComponent<ScaleTo> ().enabled = false;
		}
	}
	void OnMouseUp()
	{
		if (!IsDone) 
		{
			NeedelPoint.SetActive (false);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (this.gameObject, iTween.Hash ("z", 30f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			// A release without a stitch sends the needle back to its rest spot at reduced scale.
			this.gameObject.transform.position = new Vector3 (2.51f, -3.53f, 0f);
			this.gameObject.GetComponent<ScaleTo> ().enabled = true;
		}
	}
	void OnMouseDrag()
	{
		if(isDragging)
			return;
		
		Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curVec = Camera.main.ScreenToWorldPoint(pos) + Offset;
		transform.position = curVec;
		
		
		// Only the current child's collider is checked, and it is disabled on the first hit, so
		// each stitch starts once.
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().bounds) && WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled) 
		{
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone=true;
			// Setting isDragging makes later drag frames return early, so the pointer cannot move
			// the needle during the stitch.
			isDragging=true;
			WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled=false;
			
			if(count==0)
			{
				// Each case moves NeedelPoint to the next stitch's marker and hides it;
				// OnMouseDown shows it again on the next press.
				NeedelPoint.transform.position=new Vector3(0.05f,0.7f,0);
				NeedelPoint.SetActive(false);
				this.gameObject.transform.position = new Vector3 (1.09f, 1.09f, 0f);
				// The oncomplete callback is looked up by name on this object, so renaming
				// onComplete would break the chain of stitches.
				iTween.MoveTo(this.gameObject,iTween.Hash("x",-0.5f,"time",0.5f, "easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "onComplete", "oncompletetarget", this.gameObject));
			}
			if(count==1)
			{
				NeedelPoint.transform.position=new Vector3(0.04f,0.16f,0);
				NeedelPoint.SetActive(false);
				this.gameObject.transform.position = new Vector3 (1.15f, 0.61f, 0f);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",-0.5f,"time",0.5f, "easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "onComplete", "oncompletetarget", this.gameObject));
				
			}
			if(count==2)
			{
				NeedelPoint.transform.position=new Vector3(0.1f,-0.38f,0);
				NeedelPoint.SetActive(false);
				this.gameObject.transform.position = new Vector3 (1.26f, 0.0699f, 0f);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",-0.5f,"time",0.5f, "easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "onComplete", "oncompletetarget", this.gameObject));
				
			}
			if(count==3)
			{
				NeedelPoint.transform.position=new Vector3(0.13f,-0.88f,0);
				NeedelPoint.SetActive(false);
				this.gameObject.transform.position = new Vector3 (1.29f, -0.4299f, 0f);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",-0.5f,"time",0.5f, "easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "onComplete", "oncompletetarget", this.gameObject));
				
			}
			if(count==4){
				NeedelPoint.transform.position=new Vector3(0.19f,-1.38f,0f);
				NeedelPoint.SetActive(false);
				this.gameObject.transform.position = new Vector3 (1.31f, -0.98f, 0f);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",-0.5f,"time",0.5f, "easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "onComplete", "oncompletetarget", this.gameObject));
				
			}
			// The last stitch calls onCompleteLast instead, which skips enabling a collider and
			// ends the step.
			if(count==5)
			{
				NeedelPoint.SetActive(false);
				this.gameObject.transform.position = new Vector3 (1.31f, -1.5f, 0f);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",-0.5f,"time",0.5f, "easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "onCompleteLast", "oncompletetarget", this.gameObject));
				
				
			}
			// Rotation starts 0.2 s into the 0.5 s slide and runs for 0.24 s, so the needle turns
			// to 160 degrees and settles at about 0.44 s.
			Invoke("rotateObject",0.2f);
		}
		
	}
	public void rotateObject()
	{
		iTween.RotateTo(this.gameObject,iTween.Hash("z",160f,"time",0.24f, "easetype",iTween.EaseType.linear));
	}
	public void onComplete()
	{
		this.gameObject.GetComponent<AudioSource>().enabled=false;
		WoundS.transform.GetChild (count).gameObject.SetActive (false);
		count++;
		// Shows the next stitch and enables its collider, which is the target the next drag looks
		// for. For example, after stitch 2, count becomes 3 and child 3 is enabled.
		WoundS.transform.GetChild (count).gameObject.SetActive (true);
		WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled=true;
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		this.gameObject.transform.position = new Vector3 (2.51f, -3.53f, 0f);
		// Clearing IsDone reopens mouse input; the next OnMouseDown clears isDragging.
		IsDone = false;
		this.gameObject.GetComponent<ScaleTo> ().enabled = true;
	}
	public void onCompleteLast()
	{
		this.gameObject.GetComponent<AudioSource>().enabled=false;
		WoundS.transform.GetChild (count).gameObject.SetActive (false);
		count++;
		// With count now at 6, child 6 is activated.
		WoundS.transform.GetChild (count).gameObject.SetActive (true);
		StarParticles.SetActive (true);
		this.gameObject.SetActive(false);
		Bandage.SetActive(true);
		iTween.MoveTo(Bandage,iTween.Hash("x",2.64f,"time",0.7f, "easetype",iTween.EaseType.linear));
	}
}

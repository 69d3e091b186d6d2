/*
 * Drives a drag-to-clean sequence. The player drags this object onto the cotton to pick it up,
 * then onto the bottle to dip it, then rubs it over the wound area until a fade-in and a progress
 * bar fill. Each stage opens only when the next collider is enabled: picking up the cotton enables
 * the bottle collider, the dip schedules AfterDip five seconds later, and AfterDip enables the
 * CottonEffect collider and sets IsDone. Children are used by index, so the object needs at least
 * three children, with child 0 carrying an iTween component.
 */
using UnityEngine;

public class PickerScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject Mask;
	public GameObject Pbar;
	public GameObject DetolPoint;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	public GameObject Cotton;
	public GameObject Bottel;
	public GameObject CottonEffect;
	public GameObject Injection;
	bool isDragging;
	public bool IsDone;
	// Use this for initialization
	void Start () {
		// Starts the progress bar's first child at zero height, so the rubbing stage can grow it
		// through its y scale.
		Mask.GetComponent<tk2dSprite>().SortingOrder = 0;
		Pbar.transform.GetChild(0).transform.localScale= new Vector3(1,0,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		iTween.ScaleTo (this.gameObject.transform.GetChild(2).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		
		// Clears isRunning on child 0's iTween while the object is held; OnMouseUp sets it back to
		// true.
		this.gameObject.transform.GetChild(0).gameObject.GetComponent<iTween> ().isRunning=false;
		ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
		// Keeps the gap between the object and the pointer, so dragging moves the object without
		// snapping its centre to the cursor.
		Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		
		
		// The cotton pulses between its current scale and 0.9 while the mouse is held; OnMouseUp
		// clears that tween's isRunning.
		iTween.ScaleTo(Cotton,iTween.Hash("x",0.9f,"y",0.9f, "time",0.5f, "easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
	void OnMouseDrag()
	{
		if(isDragging)
			return;
		
		Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curVec = Camera.main.ScreenToWorldPoint(pos) + Offset;
		transform.position = curVec;
		// Runs on every drag frame. Disabling the cotton collider here makes the pickup happen
		// once and opens the bottle stage.
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds) && Cotton.GetComponent<BoxCollider>().enabled) 
		{
			this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
			Cotton.GetComponent<BoxCollider>().enabled=false;
			Cotton.SetActive(false);
			Bottel.GetComponent<BoxCollider>().enabled=true;
		}
		// Disabling the bottle collider stops repeated Invoke calls while the drag continues;
		// AfterDip runs 5 seconds later.
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottel.GetComponent<BoxCollider>().bounds) && Bottel.GetComponent<BoxCollider>().enabled) 
		{
			this.gameObject.GetComponent<Animator>().enabled=true;
			Bottel.GetComponent<BoxCollider>().enabled=false;
			Invoke("AfterDip",5f);
		}
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds) && CottonEffect.GetComponent<BoxCollider>().enabled) 
		{
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			Debug.Log("HIII");
			// Each overlapping drag frame adds 0.01 to the alpha and 0.01 to the bar height, so
			// progress depends on the frame count.
			CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
			DetolPoint.SetActive(false);
			Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
			
			// Passes once alpha plus 0.01 reaches 1. Starting from alpha 0, that takes roughly a
			// hundred frames of rubbing.
			if (Mathf.FloorToInt(CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f) == 1) 
				
			{
				this.gameObject.SetActive(false);
				Injection.SetActive(true);
				iTween.MoveTo (Injection, iTween.Hash ("x", -0.24f, "time", 0.7f, "easetype", iTween.EaseType.linear));
				Pbar.SetActive(false);
				StarParticles.SetActive(true);
			}
		}
		
	}
	public void AfterDip()
	{
		this.gameObject.GetComponent<Animator>().enabled=false;
		// Places the dipped object at the same spot that OnMouseUp uses once IsDone is set.
		this.gameObject.transform.position= new Vector3(-0.1299f,-3.86f);
		iTween.RotateTo(this.gameObject,iTween.Hash("z",0,"time",0, "easetype",iTween.EaseType.linear));
		
		this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
		this.gameObject.transform.GetChild(2).gameObject.SetActive(true);
		
		iTween.ScaleTo (this.gameObject.transform.GetChild(2).gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0f, "easetype", iTween.EaseType.linear));
		
		Bottel.SetActive(false);
		// Opens the rubbing stage that OnMouseDrag checks.
		CottonEffect.GetComponent<BoxCollider>().enabled=true;
		Bottel.GetComponent<BoxCollider>().enabled=false;
		IsDone=true;
		CottonEffect.SetActive(true);
		DetolPoint.SetActive(true);
		Pbar.SetActive(true);
		
	}
	void OnMouseUp()
	{
		this.gameObject.GetComponent<AudioSource>().enabled=false;
		Cotton.GetComponent<iTween> ().isRunning=false;
		// Unfinished objects return to the rest position. After the dip, the IsDone branch below
		// moves them to the dip spot instead.
		this.gameObject.transform.position= new Vector3(2.21f,-4.01f);
		
		this.gameObject.transform.GetChild(0).gameObject.GetComponent<iTween> ().isRunning=true;
		
		if(!IsDone)
		{
			this.gameObject.transform.position= new Vector3(2.21f,-4.01f);
		}
		if (IsDone) 
		{
			iTween.ScaleTo (this.gameObject.transform.GetChild(2).gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			this.gameObject.transform.position= new Vector3(-0.1299f,-3.86f);
		}
	}
}

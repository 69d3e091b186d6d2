/*
 * Runs a three-target spray step: the player drags this object onto each of three bees in turn. A
 * press tilts and enlarges it. A drag follows the cursor and tests its BoxCollider against each
 * bee whose collider is still enabled. A hit locks input, snaps the spray into a fixed pose and
 * schedules that bee's completion method 1.5 s later. Each completion resets the spray and retires
 * the bee. The third completion hides the spray and brings in the star particles, picker, bottle
 * and cotton objects.
 */
using UnityEngine;

public class BeeSpray : MonoBehaviour
{
	public GameObject StarParticles;
	public GameObject Cotton;
	public GameObject picker;
	public GameObject DetolBottel;
	public GameObject Bee1;
	public GameObject Bee2;
	public GameObject Bee3;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	/// <summary>
	/// Bees finished so far; each completion adds one and disables that bee's BoxCollider, which
	/// the hit tests require to be enabled, so each bee is counted at most once and 3 means all
	/// three are done.
	/// </summary>
	public int count;

	/// <summary>
	/// Set on a hit and cleared only in a completion method, so presses and releases are ignored
	/// during the 1.5 s wait.
	/// </summary>
	private bool IsDone;
	/// <summary>
	/// Makes OnMouseDrag return at once from a hit until the completion runs, so the snapped pose
	/// is not overwritten by the cursor.
	/// </summary>
	private bool isDragging;

	void Start ()
	{
		// Slides the spray in to x = 2.32 over 0.7 s when the scene starts.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 2.32f, "time", 0.7f, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(count ==3)
		{
		}
	}
	
	void OnMouseDown ()
	{
		if(IsDone ==false)
			
		{
			// Held pose: shows the first child, stops the ScaleTo component, and tweens to scale 1
			// and a 45° tilt; release and completion undo each of these.
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.GetComponent<ScaleTo>().enabled=false;
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",45f,"time",0.5f,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			// World-space gap between the object and the cursor, added back each drag frame so the
			// object keeps its grab point instead of jumping to the cursor.
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		}
	}
	
	void OnMouseUp ()
	{
		if(IsDone ==false)
			
		{
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.2f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			// Rest position; each completion method returns the spray to the same spot.
			gameObject.transform.position=new Vector3 (2.48f, -2.79f, 0);
			gameObject.GetComponent<ScaleTo>().enabled=true;
		}
	}
	
	void OnMouseDrag()
	{
		if (isDragging) {
			return;
		}
		
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + Offset;
		transform.position = curPosition;
		// The enabled check skips bees already finished. On a hit the bee's Animator is stopped
		// and OnComplete is called by name 1.5 s later.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bee1.GetComponent<BoxCollider>().bounds)&& Bee1.GetComponent<BoxCollider>().enabled==true) {
			
			IsDone= true;
			isDragging = true;
			gameObject.transform.position=new Vector3 (1.05f, 0.84f, 0);
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Bee1.GetComponent<Animator>().enabled=false;
			Invoke ("OnComplete",1.5f);
		}
		// Same hit handling for Bee2, completed by OnComplete1.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bee2.GetComponent<BoxCollider>().bounds)&& Bee2.GetComponent<BoxCollider>().enabled==true)
		{
			IsDone= true;
			isDragging = true;
			gameObject.transform.position=new Vector3 (1.05f, 0.84f, 0);
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Bee2.GetComponent<Animator>().enabled=false;
			Invoke ("OnComplete1",1.5f);
			
		}
		// Same hit handling for Bee3, completed by OnComplete2.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bee3.GetComponent<BoxCollider>().bounds)&& Bee3.GetComponent<BoxCollider>().enabled==true)
		{
			IsDone= true;
			isDragging = true;
			gameObject.transform.position=new Vector3 (1.05f, 0.84f, 0);
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Bee3.GetComponent<Animator>().enabled=false;
			Invoke("OnComplete2",1.5f);
			
		}
	}
	
	/// <summary>
	/// Finishes Bee1: restores the spray's rest scale, rotation, position and ScaleTo, hides the
	/// bee's mesh and shows its first child. Clearing both flags unlocks input for the next bee.
	/// </summary>
	public void OnComplete()
	{
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		Debug.Log ("Hi");
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.2f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		Bee1.GetComponent<MeshRenderer>().enabled=false;
		Bee1.transform.GetChild (0).gameObject.SetActive(true);
		gameObject.transform.position=new Vector3 (2.48f, -2.79f, 0);
		gameObject.GetComponent<ScaleTo>().enabled=true;
		isDragging = false;
		IsDone=false;
		Bee1.GetComponent<BoxCollider>().enabled=false;
		count++;
		// After the third bee the spray deactivates itself, and the next tools are activated and
		// tweened to their places.
		if (count == 3) {
			Debug.Log ("Hi4");
			gameObject.SetActive (false);
			StarParticles.SetActive (true);
			picker.SetActive (true);
            iTween.MoveTo(picker, iTween.Hash("x", 2.59f,"y",-3.13f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            DetolBottel.SetActive (true);
			iTween.MoveTo (DetolBottel, iTween.Hash ("x", -2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			Cotton.SetActive (true);
            iTween.MoveTo(Cotton, iTween.Hash("x", 2.08f, "y",-3.45f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
	/// <summary>
	/// Mirror of OnComplete for Bee2; the count check means whichever bee finishes third starts the
	/// next step.
	/// </summary>
	public void OnComplete1()
	{
		Debug.Log ("Hi2");
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.2f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		Bee2.GetComponent<MeshRenderer>().enabled=false;
		Bee2.transform.GetChild (0).gameObject.SetActive(true);
		gameObject.transform.position=new Vector3 (2.48f, -2.79f, 0);
		gameObject.GetComponent<ScaleTo>().enabled=true;
		isDragging = false;
		IsDone=false;
		Bee2.GetComponent<BoxCollider>().enabled=false;
		count++;
		if (count == 3) {
			Debug.Log ("Hi4");
			gameObject.SetActive (false);
			StarParticles.SetActive (true);
			picker.SetActive (true);
            iTween.MoveTo(picker, iTween.Hash("x", 2.59f, "y", -3.13f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            DetolBottel.SetActive (true);
			iTween.MoveTo (DetolBottel, iTween.Hash ("x", -2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			Cotton.SetActive (true);
            iTween.MoveTo(Cotton, iTween.Hash("x", 2.08f, "y", -3.45f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
	/// <summary>
	/// Mirror of OnComplete for Bee3.
	/// </summary>
	public void OnComplete2()
	{
		Debug.Log ("Hi3");
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.2f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		Bee3.GetComponent<MeshRenderer>().enabled=false;
		Bee3.transform.GetChild (0).gameObject.SetActive(true);
		gameObject.transform.position=new Vector3 (2.48f, -2.79f, 0);
		gameObject.GetComponent<ScaleTo>().enabled=true;
		isDragging = false;
		IsDone=false;
		Bee3.GetComponent<BoxCollider>().enabled=false;
		count++;
		if (count == 3) {
			Debug.Log ("Hi4");
			gameObject.SetActive (false);
			StarParticles.SetActive (true);
			picker.SetActive (true);
            iTween.MoveTo(picker, iTween.Hash("x", 2.59f, "y", -3.13f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            DetolBottel.SetActive (true);
			iTween.MoveTo (DetolBottel, iTween.Hash ("x", -2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			Cotton.SetActive (true);
			iTween.MoveTo (Cotton, iTween.Hash ("x", 2.08f, "y", -3.45f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}
}

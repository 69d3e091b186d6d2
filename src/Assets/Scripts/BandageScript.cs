/*
 * Lets the player drag a bandage onto the first child of Bandages. A miss on release sends the
 * bandage back to its rest pose. A hit locks input, plays a two-second wrap animation and, through
 * onComplete, swaps in the final scene. IsDone and isDragging are shared by the mouse handlers:
 * once a hit sets them, OnMouseDown and OnMouseUp stop acting and OnMouseDrag returns at once.
 */
using UnityEngine;

public class BandageScript : MonoBehaviour {
	
	public GameObject StarParticles;
	public GameObject BalloonParticles;
	public GameObject BandagePoint;
	public GameObject FinalScene;
	public GameObject Bandages;
	public GameObject Clock;
	
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone;
	private bool isDragging;
	
	void Start () {
		// Bandages is shown from the start because its first child's collider is the drop target
		// tested in OnMouseDrag.
		Bandages.SetActive(true);
	}
	
	
	void Update () {
	}
		
    void OnMouseDown()
	{
			if(!IsDone)	
			{
				IsDone = false;
				isDragging = false;
				BandagePoint.SetActive(true);
				iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"easetype",iTween.EaseType.linear));
				iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.2f,"easetype",iTween.EaseType.linear));
				ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				// Offset keeps the grab point under the cursor. With the bandage at (1,0) and the
				// cursor at world (0.8,0.1), Offset is (0.2,-0.1), so moving the cursor to
				// (1.8,0.1) places the bandage at (2,0).
				Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				// The ScaleTo component is off while the bandage is held and is switched back on
				// only by a release without a hit.
				gameObject.GetComponent<ScaleTo>().enabled = false;
			}
	}
	void OnMouseUp () 
	{
			if(!IsDone)	
			{
				iTween.ScaleTo(gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.2f,"easetype",iTween.EaseType.linear));
				iTween.RotateTo(gameObject,iTween.Hash("z",90f,"time",0.2f,"easetype",iTween.EaseType.linear));
				// A missed drop snaps straight back to (2.64,-3.22), while scale and rotation
				// tween back over 0.2 seconds.
				gameObject.transform.position = new Vector3(2.64f,-3.22f,0);
				gameObject.GetComponent<ScaleTo>().enabled = true;
			}
	}
	void OnMouseDrag()
	{
		if(isDragging)return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
	
		// The hit counts only while the target's collider is enabled; this branch disables that
		// collider, so the wrap starts once.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bandages.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds) && Bandages.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			IsDone = true;
			// From here every later OnMouseDrag returns at once, and IsDone keeps OnMouseDown and
			// OnMouseUp from acting, so the bandage cannot be moved during the animation.
			isDragging = true;
			Bandages.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
			BandagePoint.SetActive(false);
			gameObject.transform.position = new Vector3(-0.18f , 1.51f , 0f);
			gameObject.transform.localRotation = Quaternion.Euler(0,0,9);
			
			
			// iTween calls back by the exact method name in the hash, so it reaches the lowercase
			// onComplete below and not OnComplete. The move runs in local space from the snapped
			// pose, while the target's y scale grows to 1 over the same 2 seconds.
			iTween.MoveTo(gameObject,iTween.Hash("x",0.31f,"y",-1.94f,"time",2.0f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete" , "onComplete" ,"oncompletetarget",gameObject));
		iTween.ScaleTo(Bandages.transform.GetChild(0).gameObject,iTween.Hash("y",1f,"time",2.0f,"easetype",iTween.EaseType.linear));
		}
	}
	public void onComplete() 
	{			
		// Ends the step once the 2-second move is over: Clock and the bandage are hidden and
		// FinalScene, star and balloon particles are shown; isDragging stays set.
		Clock.SetActive(false);
		gameObject.GetComponent<AudioSource>().enabled = false;
		IsDone = false;
		gameObject.GetComponent<AudioSource>().enabled = false;
		StarParticles.SetActive(true);
		gameObject.SetActive(false);
		FinalScene.SetActive(true);
		BalloonParticles.SetActive(true);
    }
	public void OnComplete() 
	{
		
    }
}

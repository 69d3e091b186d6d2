/*
 * Drags the thermometer onto ThermaMeterPoint, which is shown only while the mouse is held. A hit
 * locks the thermometer at (0.85, 1.35), plays audio and grows ThermoBar's first child to full y
 * scale over 5 s. The iTween completion callback then calls onComplete, which hides the
 * thermometer and bar and slides Stetho and StethoScreen in. Releasing before a hit returns the
 * thermometer to (0, -4) at 90°.
 */
using UnityEngine;

public class ThermaMeterScript : MonoBehaviour
{
	public GameObject StarParticles;
	public GameObject ThermaMeterPoint;
	public GameObject ThermaMeter;
	public GameObject ThermoBar;
	public GameObject Stetho;
	public GameObject StethoScreen;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone;
	private bool isDragging;
	
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnMouseDown ()
	{
		if(IsDone ==false)
		
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
			// Tilts to 80° while held; release before a hit restores the 90° resting angle.
			iTween.RotateTo(gameObject,iTween.Hash("z",80f,"time",0.5f,"easetype",iTween.EaseType.linear));
			ThermaMeterPoint.SetActive(true);
			ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		}
	}
	
	void OnMouseUp ()
	{
		ThermaMeterPoint.SetActive(false);
		if(IsDone ==false)
			
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",90f,"time",0.5f,"easetype",iTween.EaseType.linear));
			gameObject.transform.position=new Vector3 (0, -4, 0);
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
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(ThermaMeterPoint.GetComponent<BoxCollider>().bounds)) {
			
			gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone= true;
			isDragging = true;
			gameObject.transform.position=new Vector3 (0.85f, 1.35f, 0);
			// A zero-time tween, so the scale snaps to 0.7 rather than animating.
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0f,"easetype",iTween.EaseType.linear));
			ThermoBar.GetComponent<AudioSource>().enabled=true;
			// The bar takes 5 s to reach y = 1. The "oncompletetarget" entry makes iTween call
			// "onComplete" on this thermometer rather than on the bar, so the method name's
			// lower-case spelling must match.
			iTween.ScaleTo(ThermoBar.transform.GetChild(0).gameObject,iTween.Hash("y",1f,"time",5f,"easetype",iTween.EaseType.linear,
			                                                                      "oncomplete","onComplete","oncompletetarget",gameObject));
		}
	}

	/// <summary>
	/// Runs once, from the bar tween's completion. It stops the bar audio, shows the star particles
	/// and swaps the thermometer and bar for the stethoscope and its screen, tweened to x = 0.89
	/// and x = 2.34.
	/// </summary>
	public void onComplete()
	{
		ThermoBar.GetComponent<AudioSource>().enabled=false;
		StarParticles.SetActive(true);
		gameObject.SetActive(false);
		ThermoBar.SetActive(false);
		Stetho.SetActive(true);
		StethoScreen.SetActive(true);
		iTween.MoveTo (Stetho, iTween.Hash ("x", 0.89f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (StethoScreen, iTween.Hash ("x", 2.34f, "time", 0.7f, "easetype", iTween.EaseType.linear));
	}
}

/*
 * Drags the stethoscope onto StethoPoint, which is shown only while the mouse is held. A hit locks
 * the stethoscope at (1.38, -2.61). It then enables its own and StethoMachine's audio, starts the
 * machine's first child pulsing, and calls OnComplete after 5 s. OnComplete stops the machine
 * audio, slides the machine out to x = 5 and brings Mask in.
 */
using UnityEngine;

public class StethoScript : MonoBehaviour
{
	public GameObject StarParticles;
	public GameObject StethoMachine;
	public GameObject StethoPoint;

	private Vector3 ScreenPoint;
	private Vector3 Offset;
	public GameObject Mask;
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
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			StethoPoint.SetActive(true);
			ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		}
	}

	void OnMouseUp ()
	{
		// StethoPoint is hidden on every release. If no hit happened, the stethoscope also shrinks
		// back and returns to its rest spot.
		StethoPoint.SetActive(false);
		if(IsDone ==false)

		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.5f,"easetype",iTween.EaseType.linear));
			gameObject.transform.position=new Vector3 (0.8932f, -6.0548f, 0);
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
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds)) {
			
			gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone= true;
			isDragging = true;
			gameObject.transform.position=new Vector3 (1.38f, -2.61f, 0);
			StethoMachine.GetComponent<AudioSource>().enabled=true;
			// Ping-pong loop, so the pulse keeps running until the object is moved off or
			// disabled.
			iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
			Invoke ("OnComplete",5f);
		}
	}

	/// <summary>
	/// Only the machine's audio is turned off here; the stethoscope's own audio goes with it when
	/// this object is deactivated a few lines below.
	/// </summary>
	public void OnComplete()
	{
		StethoMachine.GetComponent<AudioSource>().enabled=false;
		StarParticles.SetActive(true);
		iTween.MoveTo (StethoMachine, iTween.Hash ("x", 5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		gameObject.SetActive(false);
		Mask.SetActive(true);
		iTween.MoveTo (Mask, iTween.Hash ("x", 0.05f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
}

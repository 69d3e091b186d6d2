/*
 * Runs a two-pass drag step whose pass is held in count. A press shows the Pointer target, which
 * is placed according to GameManager.Instance.isScene. Dragging moves the tool until its collider
 * overlaps the Pointer. The first hit opens Retracter1, and OpenDrag then unlocks input for pass
 * two. The second hit opens Retracter2 and sets IsZoom, so Update zooms the tk2d camera in; OnZoom
 * then calls OpenSkin, whose callback ZoomOut makes Update zoom back out until onComplete ends the
 * stage.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(BoxCollider))]
public class DragRetractor : MonoBehaviour {

	private Vector3 screenPoint;
	/// <summary>
	/// Cursor-to-tool distance in world space, taken on press so dragging keeps the grab point
	/// under the cursor instead of snapping the tool's centre to it.
	/// </summary>
	private Vector3 offset;

	public GameObject Pointer, Clock, Retracter1, Retracter2, NextButton,SkinOpening,ToolParticle,BaloonParticle;
	public GameObject tk2dCam;
	/// <summary>
	/// iscollide blocks press and release handling from a hit until OpenDrag resets it. isDrag
	/// stops OnMouseDrag from repeating the hit logic.
	/// </summary>
	bool isDrag, iscollide,IsZoom,IsZoomOut;
	/// <summary>
	/// count is 1 for the first pass and 2 for the second; OpenDrag is the only place it advances.
	/// </summary>
	int count = 1,Zoom=1;

	// Update is called once per frame
	private void Update()
	{

		if (IsZoom)
		{
			// Adds 0.005 per frame, so the zoom rate follows frame rate: at 60 frames per second
			// the 2.5 s before OnZoom adds about 0.75.
			tk2dCam.GetComponent<tk2dCamera>().ZoomFactor += 0.005f;
		}
		if (IsZoomOut) 
		{
			tk2dCam.GetComponent<tk2dCamera>().ZoomFactor -= 0.005f;
			// Stops once ZoomFactor minus 0.005 falls to 1 or below while staying above 0; for
			// example 1.004 gives ceil(0.999) = 1. IsZoomOut is cleared first so onComplete runs
			// only once.
			if (Mathf.CeilToInt(tk2dCam.GetComponent<tk2dCamera>().ZoomFactor - 0.005f) == 1) 
			{
				IsZoomOut = false;
				onComplete();
			}

		}

	}

	/// <summary>
	/// Called through Invoke 2.5 s after the second hit; it ends the zoom-in before OpenSkin starts
	/// the zoom-out chain.
	/// </summary>
	public void OnZoom()
	{
		IsZoom = false;
		OpenSkin();
		
	}


	void OnMouseDown()
	{
		if (!iscollide) 
		{
			ToolParticle.SetActive(false);
			this.BaloonParticle.SetActive(false);
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			gameObject.GetComponent<Animator> ().enabled = false;
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.3f));

			if (count == 1) {
				
				if (GameManager.Instance.isScene) 
				{
					Pointer.transform.position = new Vector3 (0.3283055f, -0.6902257f, 0.0f); 
				} else if (!GameManager.Instance.isScene) 
				{
					Pointer.transform.position = new Vector3 (0.2414095f, 0.2950552f, 0.0f); 
				}
					
				iTween.RotateTo(gameObject,iTween.Hash("z",20f,"time",0.3f));
				Pointer.SetActive (true);

			}

			if (count == 2) {
				
				if (GameManager.Instance.isScene) 
				{
					Pointer.transform.position = new Vector3 (-0.4214596f, -0.6639183f, 0.0f);
				} else if (!GameManager.Instance.isScene) 
				{
					Pointer.transform.position = new Vector3 (-0.2279964f,0.2548204f, 0.0f);
				}
				iTween.RotateTo(gameObject,iTween.Hash("z",200f,"time",0.3f));
				Pointer.SetActive(true);
			}


		}
	}

	void OnMouseUp()
	{
		if (!iscollide) 
		{
			if (count == 1) {
				iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.3f));
			}
			if (count == 2) {
				// In pass two the tool rests at 220 degrees, the angle it was snapped to on the
				// first hit, so it is set back almost at once.
				iTween.RotateTo (gameObject, iTween.Hash ("z", 220f, "time", 0.01f));
			}
			iTween.MoveTo(gameObject, iTween.Hash ("x", 0.0f,"y",-4f, "time", 0.3f));
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.3f));
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	/// <summary>
	/// iTween callback after the first hit's move: re-enables the idle animation, unlocks input and
	/// advances count to 2.
	/// </summary>
	public void OpenDrag()
	{
		gameObject.GetComponent<Animator> ().enabled = true;
		iscollide = false;
		count = count+1;
	}

	public void ZoomOut()
	{
		IsZoomOut = true;

	}
	public void OpenSkin()
	{
		if (GameManager.Instance.isScene) 
		{
			iTween.MoveTo (Retracter1, iTween.Hash ("x", 1.761038f, "time",1.1616f, "easetype", iTween.EaseType.linear));
			// Only Retracter2's tween carries the callback, and both tweens take the same time, so
			// ZoomOut starts when both retractors have finished.
			iTween.MoveTo (Retracter2, iTween.Hash ("x", -1.946984f, "time",1.1616f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ZoomOut"));
		} else if (!GameManager.Instance.isScene) 
		{
			iTween.MoveTo (Retracter1, iTween.Hash ("x", 1.65f, "time",1.1616f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (Retracter2, iTween.Hash ("x", -1.65f, "time",1.1616f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ZoomOut"));
		}

		SkinOpening.GetComponent<Animator>().enabled = true;
		SkinOpening.GetComponent<AudioSource>().enabled = true;

	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;

		var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
		transform.position = cursorPosition;

		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			gameObject.transform.position=new Vector3(0f,-6.7f,0f);
			iTween.RotateTo(gameObject,iTween.Hash("z",220f,"time",0.01f));
			if (count ==1) {
				iscollide = true;
				isDrag = true;
				Pointer.SetActive (false);
				Retracter1.SetActive (true);
				iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.2f,"time",1f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
					
			}
			if (count == 2) {
				iscollide=true;
				isDrag = true;
				Pointer.SetActive (false);
				Retracter2.SetActive (true);
				gameObject.GetComponent<MeshRenderer> ().enabled = false;

				IsZoom = true;
				// Invoke calls by method name, so renaming OnZoom breaks this call.
				Invoke("OnZoom", 2.5f);

			}

		}


	}

	void onComplete()
	{
		if (!GameManager.Instance.isMute) 
		{
			SoundEffectHelper.Instance.StageCompletionSound ();
		}
		Clock.SetActive (false);
		this.BaloonParticle.SetActive(true);
		ToolParticle.SetActive (true);
		iTween.MoveTo (NextButton, iTween.Hash ("x", 2.47f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Removes only this component; the GameObject stays, so further clicks on it do nothing.
		Destroy (gameObject.GetComponent<DragRetractor> ());
	}

}

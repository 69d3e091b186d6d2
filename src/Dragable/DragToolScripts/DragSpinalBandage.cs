/*
 * Bandage drag step that ends the stage. The Pointer is placed on WoundPart, and a drag that
 * overlaps WoundPart's collider locks input and moves the tool to BandageApply. ApplyBandage then
 * sweeps the tool 5 units down while stretching BandageApply's height. When the sweep ends,
 * onComplete hides Clock, starts the particles, slides NextButton in, sends the tool off-screen
 * and removes this component.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSpinalBandage : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer,Clock,BandageAfterPick,WoundPart,BandageApply,NextButton, ToolParticle,BaloonParticle;

	bool isDrag;

	void OnMouseDown()
	{
		if (!isDrag) 
		{
			ToolParticle.SetActive(false);
			this.BaloonParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			Pointer.transform.position = WoundPart.transform.position;
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			BandageAfterPick.SetActive (true);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) 
		{
			iTween.MoveTo(gameObject, iTween.Hash ("x", 0.0f,"y",-4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			BandageAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	public void ApplyBandage()
	{ 
		if (GameManager.Instance.isScene) 
		{
			// The target y is taken from the current position, so the sweep always covers 5 units
			// relative to where the tool arrived.
			iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y - 5f, "time", 3f, "easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject, "oncomplete", "onComplete"));

			iTween.ScaleTo (BandageApply, iTween.Hash ("y", 1f, "time", 3f, "easetype", iTween.EaseType.linear));

		} else if (!GameManager.Instance.isScene) 
		{
			// Here the move lasts 3.5 s but the stretch lasts 3 s, so the bandage is fully shown
			// 0.5 s before onComplete fires; with isScene set, both take 3 s.
			iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y - 5f, "time", 3.5f, "easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject, "oncomplete", "onComplete"));
			iTween.ScaleTo (BandageApply, iTween.Hash ("y", 0.9f, "time", 3f, "easetype", iTween.EaseType.linear));
		}


	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;

		var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
		transform.position = cursorPosition;

		// The hit is tested against WoundPart itself, not the Pointer, which only marks the spot.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (WoundPart.GetComponent<BoxCollider> ().bounds)) {
			iTween.MoveTo (gameObject, iTween.Hash ("x",BandageApply.transform.position.x,"y",BandageApply.transform.position.y,"time",0.5f,
				"oncompletetarget", gameObject, "oncomplete", "ApplyBandage"));
			Pointer.SetActive (false);
			isDrag = true;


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
		// Removing the component next does not cancel this tween, which runs on the GameObject.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -8f, "time", 0.3f));
		Destroy (gameObject.GetComponent<DragSpinalBandage> ());	
	}
}

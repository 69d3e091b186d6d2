/*
 * Drag-and-drop handling for tongs that lift a bone. Pressing hides the tongs' mesh, shows
 * TongsAfterPick and puts the pointer on BoneToExtract. Releasing before contact sends the tongs
 * back to (0, -4.0211). Once the tongs' collider overlaps the bone's, the bone is hidden,
 * TongsWithBone is shown, the tongs rock and move to a fixed spot, and Tray slides in over 2 s.
 * Tray's completion calls GoBackToPosition, which moves the tongs off to x -8 and then runs
 * onComplete; isDrag latches so the pick-up handlers stop working after contact.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]

public class DragTongs : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject TongsAfterPick;
	public GameObject TongsWithBone;
	public GameObject BoneToExtract;
	public GameObject Tray;
	public GameObject UpperClamp;
	public GameObject LowerClamp;
	public GameObject UpperBone;
	public GameObject LowerBone;
	public GameObject Clamp;
	public GameObject FusionBone;
	public GameObject Toolparticle;
	bool isDrag;

	void OnMouseDown () {
		
		if (!isDrag) 
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

			// The pointer marks the bone the tongs must reach.
			Pointer.transform.position=BoneToExtract.transform.position;

			gameObject.GetComponent<MeshRenderer>().enabled=false;
			TongsAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled=false;

			Pointer.SetActive(true);

		}
	}

	void OnMouseUp () {
		
		if (!isDrag) 
		{
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled=true;
			TongsAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled=true;
			Pointer.SetActive(false);

		}
	}

	public  void GoBackToPosition()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));

	}


	void OnMouseDrag () {

		if (isDrag) 
		{
			return;
		}

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// Checked on every drag frame against the bone's box collider, which must exist on
		// BoneToExtract.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (BoneToExtract.GetComponent<BoxCollider>().bounds)) {
			BoneToExtract.SetActive(false);
			TongsAfterPick.SetActive(false);
			TongsWithBone.SetActive(true);
			if(!GameManager.Instance.isMute)
				SoundEffectHelper.Instance.ToolPickerSound();
			// A ping-pong loop between the current angle and z 5 every 0.5 s; no end is set in
			// this class.
			iTween.RotateTo(gameObject,iTween.Hash("z",5,"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
			iTween.MoveTo(gameObject,iTween.Hash("x",0.9231087f,"y",-0.5121162f,"time",0.2f,"easetype",iTween.EaseType.linear));
			// Tray's 2 s tween, not the tongs' own, decides when GoBackToPosition runs.
			iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time",2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
			Pointer.SetActive(false);
			isDrag = true;
		}
	}

	void onComplete()
	{
		if(!GameManager.Instance.isMute)
			SoundEffectHelper.Instance.ToolCompletionSound();
	
		Toolparticle.SetActive(true);
		iTween.MoveTo (FusionBone, iTween.Hash ("y", -4f, "time", 0.3f));
		// Removing the component ends all mouse handling on the tongs.
		Destroy (gameObject.GetComponent<DragTongs>());
	}

}

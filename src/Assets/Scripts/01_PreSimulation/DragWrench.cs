/*
 * Six-step wrench interaction that tightens screws in a fixed order. count runs from 1 to 6 and
 * picks the target screw, the child at index count - 1 under ScrewAfterPlacing. A press points the
 * pointer at that screw and the wrench follows the mouse. On overlap, the wrench mesh hides,
 * WrenchAfterPick appears at the matching child of ScrewAfterTightening, and Tray tweens. Tray's
 * completion calls GoBackToPosition: for counts 1–5 the wrench returns and OpenDrag advances
 * count; at 6 it leaves, and onComplete hands control to Retracter1. Two flags gate input:
 * iscollide for press and release, isDrag for drag movement.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]

public class DragWrench : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject WrenchAfterPick;
	public GameObject ScrewAfterPlacing;
	public GameObject ScrewAfterTightening;
	public GameObject Tray;
	public GameObject Retracter1;
	public GameObject ToolParticle;
	/// <summary>
	/// 1-based step; child index is count - 1. It stops at 6, because step 6 goes to onComplete
	/// instead of OpenDrag.
	/// </summary>
	int count=1;
	/// <summary>
	/// Blocks drag movement after a hit; cleared at the start of each accepted press so the next
	/// screw can be dragged to.
	/// </summary>
	bool isDrag;
	/// <summary>
	/// True from a hit until OpenDrag runs, so presses and releases are ignored while the tray and
	/// return tweens play.
	/// </summary>
	bool iscollide;
	public GameObject UpperBone;
	public GameObject LowerBone;
	
	void OnMouseDown () {

		if (!iscollide) 
		{
            ToolParticle.SetActive(false);
			isDrag=false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));		
			gameObject.GetComponent<Animator>().enabled=false;
			// Enlarged while held; each hit and each release set the scale back to 1.
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", 0.3f));
			// The six branches differ only in child index, e.g. count 3 points at GetChild(2).
			if(count==1)
			{
				Pointer.transform.position=ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position;
				Pointer.SetActive(true);
			}
			if(count==2)
			{
				Pointer.transform.position=ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position;
				Pointer.SetActive(true);
			}
			if(count==3)
			{
				Pointer.transform.position=ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position;
				Pointer.SetActive(true);
			}
			if(count==4)
			{
				Pointer.transform.position=ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position;
				Pointer.SetActive(true);
			}
			if(count==5)
			{
				Pointer.transform.position=ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position;
				Pointer.SetActive(true);
			}
			if(count==6)
			{
				Pointer.transform.position=ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position;
				Pointer.SetActive(true);
			}
		}
	}

	public  void GoBackToPosition()
	{
		gameObject.GetComponent<MeshRenderer>().enabled=true;
		WrenchAfterPick.SetActive(false);
		// E.g. after screw 3 (count 3) the wrench returns to rest and OpenDrag makes count 4;
		// after screw 6 it moves off to x -8 instead.
		if (count < 6) {
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
		} 
		else {
			iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}
		gameObject.GetComponent<Animator>().enabled=true;
	}

	public  void OpenDrag()
	{
		iscollide = false;
		// Incremented only when the return tween ends, so the step cannot advance while the wrench
		// is still travelling.
		count = count + 1;
	}


	void OnMouseUp () {
		if (!iscollide) 
		{
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            gameObject.GetComponent<MeshRenderer>().enabled=true;
			gameObject.GetComponent<Animator>().enabled=true;
			Pointer.SetActive(false);
		}
	}


	void OnMouseDrag () {

		if (isDrag) 
		{
			return;
		}

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// Each branch tests only the current screw's collider; touching any other screw does
		// nothing.
		if (count == 1) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (ScrewAfterPlacing.transform.GetChild(0).GetComponent<BoxCollider>().bounds)) {
			gameObject.GetComponent<MeshRenderer>().enabled=false;
				WrenchAfterPick.transform.position =ScrewAfterTightening.transform.GetChild(0).gameObject.transform.position;
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                WrenchAfterPick.SetActive (true);
				// The 1.5 s tray tween fixes when GoBackToPosition runs for this step.
				iTween.MoveTo(Tray,iTween.Hash("x",0f,"y",-4.09f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","GoBackToPosition"));
				if(!GameManager.Instance.isMute)
					SoundEffectHelper.Instance.ToolPickerSound();
				Pointer.SetActive(false);
				// isDrag stops further drag moves; iscollide blocks input until OpenDrag.
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 2) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (ScrewAfterPlacing.transform.GetChild(1).GetComponent<BoxCollider>().bounds)) {
				gameObject.GetComponent<MeshRenderer>().enabled=false;
				WrenchAfterPick.transform.position =ScrewAfterTightening.transform.GetChild(1).gameObject.transform.position;
				if(!GameManager.Instance.isMute)
					SoundEffectHelper.Instance.ToolPickerSound();
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				WrenchAfterPick.SetActive (true);
				iTween.MoveTo(Tray,iTween.Hash("x",0f,"y",-4.09f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","GoBackToPosition"));
				Pointer.SetActive(false);
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 3) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (ScrewAfterPlacing.transform.GetChild(2).GetComponent<BoxCollider>().bounds)) {
				gameObject.GetComponent<MeshRenderer>().enabled=false;
				WrenchAfterPick.transform.position =ScrewAfterTightening.transform.GetChild(2).gameObject.transform.position;
				if(!GameManager.Instance.isMute)
					SoundEffectHelper.Instance.ToolPickerSound();
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				WrenchAfterPick.SetActive (true);
				iTween.MoveTo(Tray,iTween.Hash("x",0f,"y",-4.09f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","GoBackToPosition"));
				Pointer.SetActive(false);
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 4) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (ScrewAfterPlacing.transform.GetChild(3).GetComponent<BoxCollider>().bounds)) {
				gameObject.GetComponent<MeshRenderer>().enabled=false;
				if(!GameManager.Instance.isMute)
					SoundEffectHelper.Instance.ToolPickerSound();
				WrenchAfterPick.transform.position =ScrewAfterTightening.transform.GetChild(3).gameObject.transform.position;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				WrenchAfterPick.SetActive (true);
				iTween.MoveTo(Tray,iTween.Hash("x",0f,"y",-4.09f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","GoBackToPosition"));
				Pointer.SetActive(false);
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 5) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (ScrewAfterPlacing.transform.GetChild(4).GetComponent<BoxCollider>().bounds)) {
				gameObject.GetComponent<MeshRenderer>().enabled=false;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				if(!GameManager.Instance.isMute)
					SoundEffectHelper.Instance.ToolPickerSound();
				WrenchAfterPick.transform.position =ScrewAfterTightening.transform.GetChild(4).gameObject.transform.position;
				WrenchAfterPick.SetActive (true);
				iTween.MoveTo(Tray,iTween.Hash("x",0f,"y",-4.09f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","GoBackToPosition"));
				Pointer.SetActive(false);
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 6) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (ScrewAfterPlacing.transform.GetChild(5).GetComponent<BoxCollider>().bounds)) {
			gameObject.GetComponent<MeshRenderer>().enabled=false;
			WrenchAfterPick.transform.position =ScrewAfterTightening.transform.GetChild(5).gameObject.transform.position;
			WrenchAfterPick.SetActive(true);
			if(!GameManager.Instance.isMute)
				SoundEffectHelper.Instance.ToolPickerSound();
			// The last screw also turns UpperBone and LowerBone to z 0 over 2 s, which outlasts
			// the 1.5 s tray tween.
			iTween.RotateTo(UpperBone,iTween.Hash("z",0f,"time",2f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(LowerBone,iTween.Hash("z",0f,"time",2f,"easetype",iTween.EaseType.linear));
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				iTween.MoveTo(Tray,iTween.Hash("x",0f,"y",-4.09f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","GoBackToPosition"));
				Pointer.SetActive(false);
				isDrag = true;
				iscollide = true;
			
			}

		}

	
	}

	void onComplete()
	{
		if(!GameManager.Instance.isMute)
			SoundEffectHelper.Instance.ToolCompletionSound();
			
		ToolParticle.SetActive(true);
        // Moves the pointer to Retracter1 and enables its button as the next step.
        Pointer.transform.position = Retracter1.transform.position;
		Pointer.SetActive(true);
		Retracter1.GetComponent<tk2dButton>().enabled=true;
		// Removing the component ends all wrench input.
		Destroy (gameObject.GetComponent<DragWrench>());
	}


}

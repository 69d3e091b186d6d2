/*
 * Drag step that carries this tool onto Rib. A press hides the tool mesh and shows
 * RetracterAfterPick, and a drag that overlaps Rib's collider locks input and tweens the tool into
 * place. Its callback closeBone moves and straightens Rib, and that tween then calls onComplete.
 * onComplete swaps Riobs for Ribs, brings in Stapler, slides the tool away and removes this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRibPicker : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject Pointer,RetracterAfterPick,Rib,Stapler,ToolParticle;
	public GameObject Riobs, Ribs;
	/// <summary>
	/// Set on the Rib hit and never cleared, so press, release and drag are all ignored from then
	/// on.
	/// </summary>
	bool isDrag;

	void OnMouseDown()
	{
		if (!isDrag) 
		{
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			RetracterAfterPick.SetActive (true);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) 
		{
			// Releasing without a hit returns the tool to its rest spot and restores its idle
			// look.
			iTween.MoveTo(gameObject, iTween.Hash ("x", 0.0f,"y",-4.3f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			RetracterAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	public void closeBone()
	{
		if (!GameManager.Instance.isMute) 
		{
			SoundEffectHelper.Instance.ToolPickerSound ();
		}
		RetracterAfterPick.SetActive (false);
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		// The callback target is this object, so onComplete runs on this component after Rib
		// arrives; iTween calls it by name, so renaming it breaks the chain.
		iTween.MoveTo (Rib, iTween.Hash ("x", -2.444111f,"y",0.2257838f, "time", 1f,"easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		iTween.RotateTo (Rib, iTween.Hash ("z", 0f, "time", 1f,"easetype", iTween.EaseType.linear));

	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;

		var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
		transform.position = cursorPosition;

		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Rib.GetComponent<BoxCollider> ().bounds)) {
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0.11f, "y", -0.73f, "time", 0.5f,
				"oncompletetarget", gameObject, "oncomplete", "closeBone"));
			Pointer.SetActive (false);
			isDrag = true;

		}

	}

	void onComplete()
	{
		if (!GameManager.Instance.isMute) 
		{
			SoundEffectHelper.Instance.ToolCompletionSound ();
		}
		Ribs.SetActive (true);
		Riobs.SetActive (false);
		Rib.GetComponent<MeshRenderer> ().enabled=false;
		ToolParticle.SetActive (true);
		iTween.MoveTo (Stapler, iTween.Hash ("y", -4.3f, "time", 0.3f));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "easetype",iTween.EaseType.linear, "time", 0.3f));
		Destroy (gameObject.GetComponent<DragRibPicker> ());
	}

}

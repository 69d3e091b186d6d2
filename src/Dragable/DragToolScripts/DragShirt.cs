/*
 * Drag step for a shirt tool. A press swaps the tool mesh for ShirtAfterPick and shows the Pointer
 * at a fixed target. A drag that overlaps the Pointer locks input, shows Shirt and shrinks the
 * tool to nothing. When the shrink ends, onComplete enables Mask's Animator and BoxCollider so the
 * Mask can be clicked, then removes this component.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragShirt : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Shirt,Pointer,Mask,ShirtAfterPick,ToolParticle;
	/// <summary>
	/// Set on the hit and never cleared, so later presses and drags are ignored while the shrink
	/// runs.
	/// </summary>
	bool isDrag;

	void OnMouseDown()
	{
		if (!isDrag) 
		{
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			Pointer.transform.position = new Vector3 (-0.31f, -0.28f, 0.0f);
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			ShirtAfterPick.SetActive (true);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) 
		{
			iTween.MoveTo(gameObject, iTween.Hash ("x", -1.110303f,"y",-4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			ShirtAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;

		var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
		transform.position = cursorPosition;

		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			// Scaling to zero hides the tool; its completion callback, not the hit itself,
			// triggers onComplete.
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0f, "y", 0f, "time", 0.5f,
				"oncompletetarget", gameObject, "oncomplete", "onComplete"));
			Shirt.SetActive (true);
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
		ToolParticle.SetActive (true);
		Mask.GetComponent<Animator> ().enabled = true;
		Mask.GetComponent<BoxCollider> ().enabled = true;
		Destroy (gameObject.GetComponent<DragShirt> ());	
	}

}

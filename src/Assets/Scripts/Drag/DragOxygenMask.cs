/*
 * Drag step for an oxygen mask. Pressing hides ToolParticle, resets the scale to 1, swaps the mesh
 * for MaskAfterPick and shows Pointer at a fixed spot. An early release tweens the mask back to
 * (0, -4.0211) and restores its look. When its collider meets Pointer's, input locks and the mask
 * tweens to its resting place, after which onComplete shows ToolParticle, slides Electrodes to x
 * 1.1 and removes this component.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider ) ) ]
public class DragOxygenMask : MonoBehaviour
{
	private Vector3 screenPoint;
	//offset of mouse position
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject MaskAfterPick;
	public GameObject Electrodes;
	public GameObject ToolParticle;
	private bool isDrag = false;

	//works on mouse down
	void OnMouseDown ()
	{
		if (!isDrag) {
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			//stores offset of mouse position to current object position in 2D and converts into world units
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3(-1.17f,1.418716f,0f);
			gameObject.GetComponent<Animator>().enabled =false;
			// The scale is forced to 1 right after the Animator stops, so the carried mask always
			// has the same size.
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			MaskAfterPick.SetActive(true);
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp ()
	{
		if (!isDrag) {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<Animator>().enabled =true;
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			MaskAfterPick.SetActive(false);
			Pointer.SetActive(false);
		}
	}
	
	//works when click on DragObject and drag
	void OnMouseDrag ()
	{
		if (isDrag) {
			return;
		}
		Vector3 mousePoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (mousePoint) + offset;
		transform.position = mousePos;
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (Pointer.GetComponent<BoxCollider>().bounds)) {
			
			// The final position is fixed. onComplete runs after 0.5 s, when the tween ends.
			iTween.MoveTo(gameObject,iTween.Hash("x",-1.168519f,"y",0.421447f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			// MaskAfterPick stays active while the mesh stays hidden, so only the picked-up visual
			// remains.
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			Pointer.SetActive(false);
			isDrag = true;
		}
	}
	
	void onComplete ()
	{
		ToolParticle.SetActive(true);
		// Bringing in Electrodes begins the next drag step.
		iTween.MoveTo(Electrodes, iTween.Hash("x", 1.1f, "time", 1f,"easetype",iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragOxygenMask> ());
	}
}

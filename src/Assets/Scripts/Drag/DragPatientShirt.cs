/*
 * Drag step for the patient's shirt. Pressing hides ToolParticle, swaps the mesh for
 * ShirtAfterPick and shows Pointer at (0, -0.12, -0.85), and an early release tweens the shirt
 * back to its tray and restores its look. Overlapping Pointer locks input, shows Shirt and shrinks
 * this object to zero. onComplete then plays the completion sound unless muted and shows
 * ToolParticle.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider ) ) ]
public class DragPatientShirt : MonoBehaviour
{

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Shirt;
	public GameObject Pointer;
	public GameObject ShirtAfterPick;
	public GameObject Stethoscope;
	public GameObject ToolParticle;
	public GameObject Cap;
	/// <summary>
	/// Locks every mouse handler once the shirt is placed, so a release during the shrink tween
	/// cannot move it back.
	/// </summary>
	private bool isDrag = false;

	void OnMouseDown ()
	{
		if (!isDrag) {
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3(0f,-0.12f,-0.85f);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			ShirtAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled =false;
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp ()
	{
		if (!isDrag) {
			iTween.MoveTo(gameObject, iTween.Hash("x", 1.076915f, "y", -4.06656f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			ShirtAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled =true;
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
			// The shrink lasts 0.5 s. Shirt is shown at once, so the worn shirt appears as the
			// dragged copy vanishes.
			iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			Shirt.SetActive(true);
			Pointer.SetActive(false);
			isDrag = true;
		}
	}
	
	void onComplete ()
	{
		if (!GameManager.Instance.isMute) {
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		// Stethoscope moves in only when Cap is already active. DragPatientCap checks Shirt the
		// same way, so either order of the two steps ends with the stethoscope arriving once both
		// are done.
		if(Cap.activeSelf){
			iTween.MoveTo(Stethoscope, iTween.Hash("x", 0f, "time", 0.3f,"easetype",iTween.EaseType.linear));
		}
		// Destroying the component ends its input handling on this object.
		Destroy (gameObject.GetComponent<DragPatientShirt> ());
	}
}

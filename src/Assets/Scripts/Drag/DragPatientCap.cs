/*
 * Drag step that puts a cap on the patient. Pressing enlarges the cap to 1.3 and shows Pointer at
 * (0, 2.4, -0.85), and an early release returns the cap to its tray at scale 1. Overlapping
 * Pointer shows Cap, hides Head and shrinks this object to zero, then runs onComplete. onComplete
 * brings in Stethoscope only if Shirt is already active.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider ) ) ]
public class DragPatientCap : MonoBehaviour
{
	private Vector3 screenPoint;
	/// <summary>
	/// Difference between the object's position and the mouse's world point at press time, kept so
	/// dragging does not jump.
	/// </summary>
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Head;
	public GameObject Cap;
	public GameObject Shirt;
	public GameObject Stethoscope;
	public GameObject ToolParticle;
	private bool isDrag = false;

	void OnMouseDown ()
	{
		if (!isDrag) {
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3 (0f, 2.4f, -0.85f);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.3f,"y",1.3f,"time",0.3f));
			gameObject.GetComponent<Animator>().enabled =false;
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp ()
	{
		if (!isDrag) {
			iTween.MoveTo(gameObject, iTween.Hash("x", -1.285869f, "y", -4.050487f, "time", 0.3f));
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.3f));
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
			
			Cap.SetActive(true);
			// Head is swapped for Cap the moment contact is made, before the shrink tween ends.
			Head.SetActive(false);
			Pointer.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			isDrag = true;
		}
	}


	void onComplete(){
		if (!GameManager.Instance.isMute) {
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		// DragPatientShirt activates Shirt on its drop and checks Cap the same way. With both
		// wired to the same objects, the stethoscope arrives after whichever of the two steps ends
		// second.
		if(Shirt.activeSelf){
			iTween.MoveTo(Stethoscope, iTween.Hash("x", 0f, "time", 0.3f,"easetype",iTween.EaseType.linear));
		}
		// Removing the component stops further mouse handling.
		Destroy (gameObject.GetComponent<DragPatientCap> ());
	}
}

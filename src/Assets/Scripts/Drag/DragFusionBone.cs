/*
 * Drag step for the fusion bone piece. Pressing hides ToolParticle, stops the idle Animator and
 * shows Pointer on FusionBone, and an early release tweens the piece back to (0, -4.0211).
 * Touching FusionBone's collider locks input, shows FusionBone and shrinks this object to zero.
 * RemoveClamp then rotates both clamps and moves both bones, and onComplete plays the completion
 * sound unless muted, sends Clamp off, raises Wrench and removes this component.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider ) ) ]
public class DragFusionBone : MonoBehaviour
{
	private Vector3 screenPoint;
	//offset of mouse position
	private Vector3 offset;
	public GameObject FusionBone;
	public GameObject Pointer;
	public GameObject LowerBone;
	public GameObject UpperBone;
	public GameObject LowerClamp;
	public GameObject UpperClamp;
	public GameObject Clamp;
	public GameObject Wrench;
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
			// Pointer sits on the drop target so the player sees where to take the piece.
			Pointer.transform.position = FusionBone.transform.position;
			gameObject.GetComponent<Animator>().enabled =false;
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp ()
	{
		if (!isDrag) {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<Animator>().enabled =true;
			Pointer.SetActive(false);
		}
	}
	
	public void RemoveClamp(){
		iTween.RotateTo(UpperClamp, iTween.Hash("z", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(LowerClamp, iTween.Hash("z", 8f, "time", 1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(UpperBone, iTween.Hash("y", -0.7247735f, "time", 1f,"easetype",iTween.EaseType.linear));
		// Only this last tween carries the callback. All four last 1 s and start together, so
		// onComplete fires as they finish.
		iTween.MoveTo(LowerBone, iTween.Hash("y", -1.096501f, "time", 1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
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
		// Unlike most of these drags, the hit test uses FusionBone's collider rather than
		// Pointer's.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (FusionBone.GetComponent<BoxCollider>().bounds)) {
			
			// Shrinking to zero hides the dragged copy. RemoveClamp runs after 0.5 s, once it has
			// vanished.
			iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveClamp"));
			FusionBone.SetActive(true);
			Pointer.SetActive(false);
			isDrag = true;
		}
	}
	
	void onComplete ()
	{
		if (!GameManager.Instance.isMute) {
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive (true);
		iTween.MoveTo (Clamp, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Wrench, iTween.Hash ("y", -4f, "time", 0.3f));
		// Destroying the component stops any further mouse handling on this object.
		Destroy (gameObject.GetComponent<DragFusionBone> ());
	}
}

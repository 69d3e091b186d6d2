/*
 * Drag the bandage onto the pointer's collider to apply it. Contact destroys the pointer and this
 * object and shows both the small bandage and the applied bandage. Press pauses this object's
 * ScaleTo tweens and release resumes them, and release also returns the bandage to its rest pose.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]

public class DragLegBandage : MonoBehaviour 
{
	Vector3 screenPoint;
	Vector3 offset;
	
	public GameObject Pointer;
	public GameObject BandageApply;
	public GameObject SmallBandage;
	public GameObject StarParticles;
	void OnMouseDown()
	{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.3f));
			Pointer.SetActive (true);
			// Undone by iTween.Resume with the same type name in OnMouseUp.
			iTween.Pause(gameObject,"ScaleTo");
	}
	
	void OnMouseUp()
	{
		iTween.MoveTo (this.gameObject, new Vector3 (0f, -3.91f, 0f), 0.2f);
		iTween.RotateTo (gameObject, iTween.Hash ("z", 79f, "time", 0.3f));
		Pointer.SetActive (false);
		iTween.Resume(gameObject,"ScaleTo");
	}
	
	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			StarParticles.SetActive(false);
			StarParticles.SetActive(true);
			Destroy(Pointer);
			SmallBandage.SetActive(true);
			BandageApply.SetActive(true);
			iTween.MoveTo(SmallBandage,iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			// The small bandage's slide is a tween on that object, so destroying this one does not
			// stop it.
			Destroy(gameObject);
		}
	}
	void onComplete()
	{
		
	}
}

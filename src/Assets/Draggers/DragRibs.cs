/*
 * Handles a one-shot drag: the rib piece shrinks to 0.2 while held, and once it overlaps the
 * Pointer it snaps to the origin and grows to 0.9 over 1.5 s. onComplete then brings in the
 * Stapler, shows Rib and destroys this piece. isDone blocks all input after the hit.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragRibs : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	
	public GameObject Pointer;
	public GameObject Stapler;
	public GameObject StarParticles;
	public GameObject Rib;
	
	bool isDone = false;

	void OnMouseDown()
	{
		if(!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointer.SetActive(true);
			gameObject.transform.localScale = new Vector3(0.2f,0.2f,0f);
		}
	}
	
		 void OnMouseUp()
	{
		if(!isDone)
		{
			// Without a hit the piece returns to (0, -4.15) and resumes its idle ScaleTo.
			iTween.MoveTo(this.gameObject, new Vector3(0f,-4.15f,0f), 0.2f);
			gameObject.GetComponent<ScaleTo>().enabled = true;
			Pointer.SetActive(false);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDone) return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects( Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			isDone = true;
			gameObject.transform.position = new Vector3(0,0,0);
			iTween.ScaleTo(gameObject, iTween.Hash("x",0.9f,"y",0.9f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}
	}
	
	void onComplete()
	{
		iTween.MoveTo(Stapler, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		StarParticles.SetActive(false);
		// Turning StarParticles off and on again restarts the effect even if it was already
		// active.
		StarParticles.SetActive(true);
		Rib.SetActive(true);
		Destroy(gameObject);
	}
}

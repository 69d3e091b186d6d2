/*
 * Shaves sprayed foam with a razor. Pressing straightens and enlarges the razor, stops its ScaleTo
 * pulse and shows child 0, whose collider does the cutting. Release tweens it back to rest, tilted
 * 40 degrees. Dragging shrinks each overlapped, not-yet-shaved foam piece to zero and counts it.
 * When all pieces are counted, a star effect plays, Tissue slides in, and the razor slides off and
 * then destroys the foam and itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRazor : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject foam;
	public GameObject Tissue;
	public GameObject StarParticles;
	
	private bool isDone;
	
	
	private int count;

	void OnMouseDown()
	{
		if(!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled=false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			gameObject.transform.localScale = new Vector3(0.8f,0.8f,0);
		}
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			iTween.MoveTo(gameObject,new Vector3(0,-4.07f,0),0.2f);
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,0);
			gameObject.GetComponent<ScaleTo>().enabled=true;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.localRotation = Quaternion.Euler(0,0,40);
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
	}

	void OnMouseDrag() 
	{
		if(isDone)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;	

		for(int i=0;i<foam.transform.childCount;i++)
		{
			// DragSpray leaves each sprayed piece with its collider disabled, so disabled means
			// "still to shave"; enabling it below marks the piece done, so it is counted only
			// once.
			if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(foam.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled==false)
			{				
				gameObject.GetComponent<AudioSource>().enabled = true;
				foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled=true;
				iTween.ScaleTo(foam.transform.GetChild(i).gameObject,iTween.Hash("x",0.0f,"y",0.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
				count = count + 1;
			}
		}	
		
		// Example: with 10 foam children, the task finishes on the drag frame that shaves the
		// tenth.
		if(count == foam.transform.childCount)
		{
			StarParticles.SetActive(false);
			StarParticles.SetActive(true);
			isDone = true;
			gameObject.GetComponent<AudioSource>().enabled = false;
			Tissue.SetActive(true);
			iTween.MoveTo(Tissue,iTween.Hash("x",0.0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			// onComplete runs only after this slide-out tween ends, so the destroy does not cut
			// the move short.
			iTween.MoveTo(gameObject,iTween.Hash("x",-8.0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget", gameObject,"oncomplete","onComplete"));
		}
	}
	void onComplete()
	{
		Destroy(foam);
		Destroy(gameObject);
	}
}

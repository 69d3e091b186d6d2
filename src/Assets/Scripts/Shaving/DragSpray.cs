/*
 * Covers the head with foam by dragging a spray can. Pressing tilts it 30 degrees and shows child
 * 0. Dragging tests child 1's box against each foam child whose collider is still enabled; a hit
 * disables that collider and pops the piece in by scaling it from 0 to 1 over 0.5 s, then counts
 * it. Hits past index 75 also pop in a matching Earfoam piece. When all are counted, Earfoam child
 * 0 appears, the spray slides out and Razor slides in; when Razor's tween ends, the current
 * character's hair is hidden and the spray is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpray : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject foam;
	public GameObject Earfoam;
	public GameObject Hairs;
	public GameObject Razor;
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
			gameObject.transform.localRotation = Quaternion.Euler(0,0,30);
			gameObject.transform.localScale = new Vector3(0.8f,0.8f,0);
		}
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			iTween.MoveTo(gameObject,new Vector3(0,-3.21f,0),0.2f);
			gameObject.GetComponent<ScaleTo>().enabled=true;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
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
			if(gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(foam.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled==true)
			{				
				// Earfoam is indexed from the end. Example: with 80 foam children, i=76 shows
				// Earfoam child 4 and i=79 child 1. Child 0 would need i equal to childCount,
				// which the loop never reaches, so it is shown at completion.
				if(i>75)
				{
					Earfoam.transform.GetChild(foam.transform.childCount-i).transform.localScale = new Vector3(0,0,0);
					Earfoam.transform.GetChild(foam.transform.childCount-i).GetComponent<MeshRenderer>().enabled = true;
					iTween.ScaleTo(Earfoam.transform.GetChild(foam.transform.childCount-i).gameObject,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
				}
				// Disabling the collider stops a recount and is the mark DragRazor later looks
				// for.
				foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled=false;
				foam.transform.GetChild(i).transform.localScale = new Vector3(0,0,0);
				foam.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
				iTween.ScaleTo(foam.transform.GetChild(i).gameObject,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
				count = count + 1;
			}
		}
		
		if(count == foam.transform.childCount)
		{
			StarParticles.SetActive(false);
			StarParticles.SetActive(true);
			Razor.SetActive(true);
			Earfoam.transform.GetChild(0).transform.localScale = new Vector3(0,0,0);
			Earfoam.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
			iTween.ScaleTo(Earfoam.transform.GetChild(0).gameObject,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
			isDone = true;
			iTween.MoveTo(gameObject,iTween.Hash("x",-8.0f,"time",0.5f,"easetype", iTween.EaseType.linear));		
			// The callback target is this spray, which is also sliding out, and onComplete
			// destroys it.
			iTween.MoveTo(Razor,iTween.Hash("x",0.0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget", gameObject,"oncomplete","onComplete"));
				
		}
	}
	void onComplete()
	{
		// characterID picks the same hair child that ShavingScene switched on.
		Hairs.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
		Destroy(gameObject);
	}
}

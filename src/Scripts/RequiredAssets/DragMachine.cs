/*
 * Machine the player rubs over each child of Wound, shrinking every touched part until it
 * vanishes. Pressing starts its sound and shows the pointers, and releasing sends it back to rest.
 * Once every wound part has been counted, onComplete removes the wound, slides in the next tool
 * and sends the machine off to be destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMachine : MonoBehaviour {

	private	Vector3 screenPoint;
	private	Vector3 offset;
	public GameObject Wound;
	public GameObject NextTool;
	public GameObject MachineCollider;
	public GameObject StarParticles;
	public GameObject Pointers;
	private bool isDone;
	private int count;
	void OnMouseDown()
	{
		if(!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			this.gameObject.GetComponent<ScaleTo>().enabled =false;
			this.gameObject.GetComponent<AudioSource>().enabled = true;
			iTween.ScaleTo (gameObject, new Vector3(1f,1,1), 0.2f);
			Pointers.SetActive(true);
		}
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			this.gameObject.GetComponent<AudioSource>().enabled = false;
			iTween.MoveTo (this.gameObject, new Vector3(0,-4.08f,0), 0.3f);
			this.gameObject.GetComponent<ScaleTo>().enabled =true;
			Pointers.SetActive(false);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDone)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y , 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		
		for(int i = 0;i<Wound.transform.childCount;i++)
		{
			if(MachineCollider.GetComponent<BoxCollider>().bounds.Intersects(Wound.transform.GetChild(i).GetComponent<BoxCollider> ().bounds))
			{
				// Each drag frame of overlap takes 0.01 off x and y, so from a scale of 1 a part
				// needs about 80 frames to fall below 0.2.
				if(Wound.transform.GetChild(i).transform.localScale.x >0.2)
				{
					if(Wound.transform.GetChild(i).transform.localScale.x >0.2)
					{
						Wound.transform.GetChild(i).transform.localScale = new Vector3(Wound.transform.GetChild(i).transform.localScale.x -0.01f ,Wound.transform.GetChild(i).transform.localScale.y-0.01f  ,1);
					}
					if(Wound.transform.GetChild(i).transform.localScale.x <0.2)
					{
						// Pointers children must be in the same order as Wound children.
						Pointers.transform.GetChild(i).gameObject.SetActive(false);
						count = count+1;
						// Zeroing the scale makes the >0.2 test fail from then on, so each part is
						// counted only once.
						Wound.transform.GetChild(i).transform.localScale = new Vector3(0,0,0 );
					}
				}
			}
		}
		// Checked after the whole loop, so several parts that finish in one frame are all counted
		// first.
		if(count == Wound.transform.childCount)
		{
			isDone = true;
			onComplete();
		}
	}
	public void DestroyObect()
	{
		Destroy(Pointers);
		Destroy(Wound);
		Destroy(this.gameObject);
	}
	void onComplete()
	{
		StarParticles.SetActive( false);
		StarParticles.SetActive( true);
		Destroy(Wound);
		this.gameObject.GetComponent<AudioSource>().enabled = false;
		iTween.MoveTo(NextTool, iTween.Hash("x",0,"time",1f, "easetype", iTween.EaseType.linear));
		// After the slide, iTween calls DestroyObect by name to remove the pointers, the wound and
		// this machine.
		iTween.MoveTo (this.gameObject, iTween.Hash ("x",-8f ,"time",.5f, "easetype", iTween.EaseType.linear ,"oncompletetarget", this.gameObject, "oncomplete", "DestroyObect"));
	}
}

/*
 * Tube the player drags onto germs to treat them one at a time. A germ whose collider is still
 * enabled and touches the tube's second child locks the tube beside it. The germ's first child
 * then grows over 1.8 seconds, after which openDrag shrinks the germ away. openDrag either frees
 * the tube for the next germ or, after the third, calls onComplete to bring in the next tool and
 * destroy the tube, pointers and germs.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTube : MonoBehaviour {

	private	Vector3 screenPoint;
	private	Vector3 offset;
	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
	public GameObject Germs;
	public GameObject Pointers;
	public GameObject NextTool;
	public GameObject StarParticles;
	private GameObject Germ;
	private bool isDrag;
	/// <summary>
	/// isCollide blocks press and release while a germ is treated. openDrag clears it, but isDrag
	/// stays set until the next press clears it.
	/// </summary>
	private bool isCollide;
	private bool isFading;
	private int woundNumber;
	
	void OnMouseDown()
	{
		if(!isCollide)
		{
			isDrag=false;
			screenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			this.gameObject.transform.localScale = new Vector3(1,1,1);
			// Keeps the current x and y angles and turns only z to rotationDegree_OnClick over
			// time seconds.
			iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x,"y",gameObject.transform.localRotation.eulerAngles.y ,"z", rotationDegree_OnClick ,"time",time , "easeType", iTween.EaseType.linear));
			this.gameObject.GetComponent<ScaleTo>().enabled =false;
			
			Pointers.SetActive(true);
		}
	}
	
	void OnMouseUp()
	{
		if(!isCollide)
		{
			Pointers.SetActive(false);
			iTween.MoveTo (this.gameObject, new Vector3(0,-4f,0), 0.2f);
			iTween.RotateTo(gameObject, iTween.Hash(  "z", 0f ,"time" , .1f));
			this.gameObject.GetComponent<ScaleTo>().enabled =true;
		}
	}
	
	void OnMouseDrag()
	{
		if(isDrag)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y , 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		
		for(int i = 0 ;i <= (Germs.transform.childCount)-1 ;i++)
		{
			if(gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(Germs.transform.GetChild(i).GetComponent<BoxCollider> ().bounds))
			{
				if(Germs.transform.GetChild(i).GetComponent<BoxCollider>().enabled)
				{
					isCollide = true;
					isDrag=true;
					// Pointers children must be in the same order as Germs children.
					Pointers.transform.GetChild(i).gameObject.SetActive(false);
					gameObject.transform.localPosition = new Vector3(Germs.transform.GetChild(i).transform.position.x + 0.8f , Germs.transform.GetChild(i).transform.position.y + 1.4f , Germs.transform.GetChild(i).transform.position.z);
					gameObject.transform.localRotation = Quaternion.Euler(0.0f,0.0f,0.0f);
					// Disabling the germ's collider marks it as treated, so the enabled check
					// skips it afterwards.
					Germs.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
					gameObject.transform.GetChild(0).gameObject.SetActive(true);
					Germs.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
					iTween.ScaleTo(Germs.transform.GetChild(i).transform.GetChild(0).gameObject,iTween.Hash("x",1f,"y",1f,"time",1.8f, "easetype", iTween.EaseType.linear ,"oncompletetarget", this.gameObject, "oncomplete", "openDrag"));
					// Stored so that openDrag, called by name when the scale tween ends, knows
					// which germ to shrink.
					Germ = Germs.transform.GetChild(i).gameObject;
				}
			}
		}
	}
	public void openDrag()
	{
		iTween.ScaleTo(Germ,iTween.Hash("x",0f,"y",0f,"time",1f, "easetype", iTween.EaseType.linear));
		// Empties and hides the tube's first child so it starts from nothing on the next germ.
		gameObject.transform.GetChild(0).transform.localScale = new Vector3(0,0,0);
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		// woundNumber goes from 0 to 1 to 2 on the first two calls, and the third call finds 2 and
		// completes. So three germs finish the task, whatever Germs' child count.
		if(woundNumber < 2)
		{
			isCollide=false;
			woundNumber = woundNumber + 1;
			iTween.MoveTo (this.gameObject, new Vector3(0,-4,0), 0.2f);
			iTween.RotateTo(gameObject, iTween.Hash(  "z", 0f ,"time" , .1f));
			this.gameObject.GetComponent<ScaleTo>().enabled =true;
		}
		else
		{
			onComplete();
		}
	}
	public void DestroyObject()
	{
		Destroy(Pointers);
		Destroy(Germs);
		Destroy(this.gameObject);
	}
	void onComplete()
	{
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		iTween.MoveTo (NextTool, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyObject"));
	}
}

/*
 * Staples one pin per child of Pointers, in child order. Each press shows the Pointers child at
 * count. A drag onto it hides the stapler mesh, plays StaplerAnim just above that point, shows the
 * matching Pins child and calls openDrag after 1.3 s. openDrag either resets the stapler for the
 * next child or, after the last one, calls onComplete, which restores Back, shows the end-of-step
 * UI and destroys the stapler. Pins needs at least as many children as Pointers.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragStapler : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointers;
	public GameObject Clock;
	public GameObject Pins;
	public GameObject StaplerAnim;
	public GameObject Next;
	public GameObject Back;
	public GameObject Baloons;
	
	bool isDrag;
	bool isDone = false;
	/// <summary>
	/// Index of the current pin, shared by Pointers and Pins.
	/// </summary>
	int count;

	void OnMouseDown()
	{
		if(!isDone)
		{
			Back.SetActive(false);
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointers.SetActive(true);
			Pointers.transform.GetChild(count).gameObject.SetActive(true);
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			// The stapler is rotated 90 degrees while held; a release or the next step turns it
			// back to 0.
			gameObject.transform.localRotation = Quaternion.Euler(0,0,90f);
		}
	}
	
		 void OnMouseUp()
	{
		if(!isDone)
		{
			iTween.MoveTo(this.gameObject, new Vector3(0,-4.19f,0), 0.2f);
			
			gameObject.GetComponent<ScaleTo>().enabled = true;
			gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDrag) return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects( Pointers.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
		{
			Pointers.transform.GetChild(count).gameObject.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			// isDone blocks presses and releases during the 1.3 s animation, and openDrag clears
			// it.
			isDone = true;
			isDrag = true;
			StaplerAnim.transform.position = new Vector3( Pointers.transform.GetChild(count).transform.position.x+0.2f, Pointers.transform.GetChild(count).transform.position.y+0.65f, 0);
			StaplerAnim.SetActive(true);
			
			Pins.transform.GetChild(count).gameObject.SetActive(true);
			Invoke("openDrag",1.3f);
		}
	}
	
	public void openDrag()
	{
		// With three Pointers children, openDrag finishes when count is 2; at any lower count it
		// advances count and reopens input.
		if(count == Pointers.transform.childCount-1)
		{
			onComplete();
		}
		else
		{
		count++;
			StaplerAnim.SetActive(false);
			isDone = false;
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			iTween.MoveTo(this.gameObject, new Vector3(0,-4.19f,0), 0.2f);
			
			gameObject.GetComponent<ScaleTo>().enabled = true;
			gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	void onComplete()
	{
		Back.SetActive(true);
		Clock.SetActive(false);
		iTween.MoveTo(Next, iTween.Hash("x", 2.44f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		StaplerAnim.SetActive(false);
		Baloons.SetActive(true);
		Destroy(gameObject);
	}
}

/*
 * Sews four stitches with a dragged needle. Pressing places Pointer on the current stitch.
 * Dragging the needle's box onto Pointer snaps the needle just below it and plays RotateNeedle,
 * and 1 s later ShowStitch reveals that stitch. After the fourth stitch the back button is hidden,
 * the needle slides out and Bandage slides in. isCollide blocks new presses while a stitch is
 * pending, and isDrag blocks dragging and release handling until the next press.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class NeedleScript : MonoBehaviour {
	
	public GameObject backbutton;
	
	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject Stitches;
	public GameObject Pointer;
	public GameObject Bandage;
	
	private bool isCollide;
	
	private bool isDrag;
	
	private int count;

	void OnMouseDown()
	{
		if(!isCollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			// count indexes the Stitches children, so at least four are needed.
			Pointer.transform.position = Stitches.transform.GetChild(count).transform.position;
			Pointer.SetActive(true);
			gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			gameObject.GetComponent<ScaleTo>().enabled=false;
		}
	}
	
	void OnMouseUp()
	{
		// A release that never reached Pointer sends the needle back to rest and hides the target.
		if(!isDrag)
		{
			iTween.MoveTo(gameObject,new Vector3(0,-4.07f,0),0.2f);
			gameObject.GetComponent<ScaleTo>().enabled=true;
			Pointer.SetActive(false);
		}
	}

	void OnMouseDrag() 
	{
		if(isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;	

		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isCollide = true;
			isDrag = true;
			Pointer.SetActive(false);
			gameObject.transform.position = new Vector3(Pointer.transform.position.x,Pointer.transform.position.y-0.4f,0);
			gameObject.GetComponent<Animator>().enabled = true;
			// Layer -1 with normalized time 0 restarts RotateNeedle from its start on every
			// stitch.
			gameObject.GetComponent<Animator>().Play("RotateNeedle",-1,0);
			Invoke("ShowStitch",1.0f);
		}
	}
	public void ShowStitch()
	{
		Stitches.transform.GetChild(count).gameObject.SetActive(true);
		// Example: counts 0, 1 and 2 reset the needle and advance. At count 3 the fourth stitch
		// shows and onComplete runs, and isCollide stays true, so presses are ignored from then
		// on.
		if(count<3)
		{
			iTween.MoveTo(gameObject,new Vector3(0,-4.07f,0),0.2f);
			gameObject.GetComponent<ScaleTo>().enabled=true;
			Pointer.SetActive(false);
			isCollide = false;
			count++;
		}
		else
		{
			onComplete();
		}
	}
	void onComplete()
	{
		backbutton.SetActive(false);
		iTween.MoveTo(gameObject,iTween.Hash("x",-8.0f,"time",1.0f,"easetype", iTween.EaseType.linear));
		Bandage.SetActive(true);
		iTween.MoveTo(Bandage,iTween.Hash("x",0.0f,"time",1.0f,"easetype", iTween.EaseType.linear));
	}
}

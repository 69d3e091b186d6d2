/*
 * Drag-and-drop picker that lifts pins one at a time and drops each into a tray. Pressing shows
 * the pointers and slides the tray in, and releasing sends both back to rest. While dragging, the
 * picker switches between its empty and loaded looks as it touches pins and then the tray. Once as
 * many pins are delivered as Pins has children, onComplete clears the pins and brings in the next
 * tool, or the finish button and balloons when isBrain is set.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPinPicker : MonoBehaviour {

	private	Vector3 screenPoint;
	private	Vector3 offset;
	public GameObject pickerCollider;
	public GameObject Pins;
	public GameObject PickerAfterPick;
	public GameObject StarParticles;
	public GameObject Pointers;
	public GameObject Baloons;
	public GameObject NextButton;
	public GameObject NextTool;
	public GameObject Tray;
	public bool isGlass;
	public bool isOperation;
	public bool isBrain;
	private int count;
	/// <summary>
	/// Set after the last pin reaches the tray; from then on all three mouse handlers do nothing.
	/// </summary>
	private bool isDone;
	
	void OnMouseDown()
	{
		if(!isDone)
		{
			if(isGlass)
			{
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f,"time",0.2f));
			}
			else
			{
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f,"time",0.2f));
			}
			Pointers.SetActive(true);
			screenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			// Keeps the grab point under the cursor: an object at (1,2) with the cursor at (1.5,2)
			// gives (-0.5,0), and moving the cursor to (3,1) puts the object at (2.5,1).
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			this.gameObject.GetComponent<ScaleTo>().enabled =false;
			iTween.MoveTo(Tray, iTween.Hash("x",-1.9f,"time",0.5f, "easetype", iTween.EaseType.linear));
		}
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			// Rest tilt is 33 degrees for glass and 45 otherwise, but -18 whenever isOperation is
			// set.
			if(isGlass && !isOperation)
			{
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 33f ,"time",0.2f));
			}
			else if(!isGlass && !isOperation)
			{
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 45f ,"time",0.2f));
			}
			else
			{
				iTween.RotateTo(this.gameObject, iTween.Hash("z", -18f ,"time",0.2f));
			}
			Pointers.SetActive(false);
			iTween.MoveTo(this.gameObject, new Vector3(0,-4.11f,0),0.2f);
			this.gameObject.GetComponent<ScaleTo>().enabled =true;
			iTween.MoveTo(Tray, iTween.Hash("x",-5f,"time",0.5f, "easetype", iTween.EaseType.linear));
		}
	}
	
	void OnMouseDrag()
	{
		if(isDone)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y , 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		
		for(int i = 0;i<Pins.transform.childCount;i++)
		{
			// An active PickerAfterPick means a pin is held, so a pin is taken only while the
			// picker is empty and the pin is still shown. Pointers children must be in the same
			// order as Pins children.
			if(!PickerAfterPick.activeSelf && Pins.transform.GetChild(i).gameObject.activeSelf)
			{
				if(pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Pins.transform.GetChild(i).GetComponent<BoxCollider> ().bounds))
				{
					Pins.transform.GetChild(i).gameObject.SetActive(false);
					this.gameObject.GetComponent<MeshRenderer>().enabled = false;
					PickerAfterPick.SetActive(true);
					count = count+1;
					Pointers.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			else if(pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider> ().bounds))
			{
				// The nth pin delivered shows tray child n-1, so the tray needs at least as many
				// children as Pins.
				Tray.transform.GetChild(count-1).gameObject.SetActive(true);
				this.gameObject.GetComponent<MeshRenderer>().enabled = true;
				PickerAfterPick.SetActive(false);
				
				if(count == Pins.transform.childCount)
				{
					isDone = true;
					onComplete();
					break;
				}
			}
		}
	}
	public void DestroyObect()
	{
		Destroy(Tray);
		Destroy(this.gameObject);
	}
	void onComplete()
	{
		Destroy(Pins);
		if(!isBrain)
		{
			NextTool.SetActive(true);
			// When NextTool arrives, iTween calls DestroyObect by name, which removes the tray and
			// this picker. In the isBrain branch both are only moved to x -8.
			iTween.MoveTo(NextTool, iTween.Hash("x",0f,"time",.5f, "easetype", iTween.EaseType.linear ,"oncompletetarget", this.gameObject,"oncomplete", "DestroyObect"));
			
		}
		else
		{
			NextButton.SetActive(true);
			Baloons.SetActive(true);
		}
		StarParticles.SetActive( false);
		StarParticles.SetActive( true);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x",-8f ,"time",.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(Tray, iTween.Hash("x",-8f,"time",0.5f, "easetype", iTween.EaseType.linear ));
	}	
}

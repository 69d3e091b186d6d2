/*
 * A drag tool used once. Dragging it onto Pointer, placed at (0, 0.36), reveals Blood, hides
 * MarkerLines and Machine's first child, and swaps this object's mesh for its first child. It then
 * slides TisseBox in while this tool and Machine slide off. isCollide is set at that hit and never
 * cleared, so all later mouse input is ignored.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSPicker : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject Pointer;
	public GameObject Machine;
	public GameObject Blood;
	public GameObject MarkerLines;
	public GameObject TisseBox;

	
	bool isCollide;

	void OnMouseDown()
	{
		if (isCollide == false)
		{
			screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3(0f, 0.36f, 0f);
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.3f));
			Pointer.SetActive(true);
			this.gameObject.GetComponent<ScaleTo>().enabled = false;

		}

	}
	
	void OnMouseUp()
	{
		if (isCollide == false)
		{
			// Rest pose when released: (0, -4.27) at 70 degrees.
			iTween.MoveTo(this.gameObject, new Vector3(0, -4.27f, 0), 0.2f);
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 70f, "time", 0.3f));
			this.gameObject.GetComponent<ScaleTo>().enabled = true;
			Pointer.SetActive(false);


		}

	}
	
	void OnMouseDrag()
	{
		if (isCollide == true)
		{
			return;

		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;

		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isCollide = true;

			Pointer.SetActive(false);
			Blood.SetActive(true);
			MarkerLines.SetActive(false);
			Machine.transform.GetChild(0).gameObject.SetActive(false);
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.gameObject.transform.GetChild(0).gameObject.SetActive(true);


			TisseBox.SetActive(true);

			


			// This tool and Machine take 4 s to leave, while TisseBox arrives in 2 s. Only
			// Machine's move carries the cleanup callback.
			iTween.MoveTo(this.gameObject, iTween.Hash("x", 8f, "time", 4f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(TisseBox, iTween.Hash("x", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(Machine, iTween.Hash("x", -8f, "time", 4f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));



		}

	}

	void onComplete()
	{
		// Removes MarkerLines and Machine along with this tool once Machine is off screen.
		Destroy(MarkerLines);
		Destroy(Machine);
		Destroy(this.gameObject);
	}

}

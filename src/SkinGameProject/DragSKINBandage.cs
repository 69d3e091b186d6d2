/*
 * Places four small bandages one at a time. count (0 to 3) picks which child of SmallBandages is
 * the current target, and Pointer is moved onto that child when the bandage is grabbed.
 * Overlapping Pointer while dragging shows that child and advances count. After the fourth, Clock
 * is hidden, Baloons and NextButton are shown, and the dragged bandage destroys itself. isCollide
 * blocks drag moves after each hit until the next press clears it.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSKINBandage : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject Pointer;
	public GameObject SmallBandages;
	public GameObject Clock;
	public GameObject NextButton;
	public GameObject Baloons;


	bool isDone;
	bool isCollide;

	int count;

	void OnMouseDown()
	{
		if (isDone == false)
		{
			isCollide = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

			// The tilt fits the current slot: 0 degrees for slots 1 and 2, 280 for slots 0 and 3.
			if (count == 1 || count == 2)
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.3f));
			else if (count == 0 || count == 3)
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 280f, "time", 0.3f));


			// count stays within 0 to 3 here, because reaching 4 sets isDone and destroys this
			// object.
			Pointer.transform.position = SmallBandages.transform.GetChild(count).transform.position;
			this.gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointer.SetActive(true);
		}
	}


	void OnMouseUp()
	{
		if (isDone == false)
		{
			iTween.MoveTo(gameObject, new Vector3(0, -4.18f, 0), 0.2f);
			this.gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 50f, "time", 0.3f));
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

			SmallBandages.transform.GetChild(count).gameObject.SetActive(true);
			// Moves to the next slot. For example, after placing slot 3, count becomes 4 and the
			// else branch ends the game step.
			count++;

			if (count < 4)
			{
				// Returns to the same rest pose that OnMouseUp uses, (0, -4.18) at 50 degrees,
				// ready for the next slot.
				gameObject.transform.position = new Vector3(0, -4.18f, 0);
				this.gameObject.GetComponent<ScaleTo>().enabled = true;
				iTween.RotateTo(this.gameObject, iTween.Hash("z", 50f, "time", 0.3f));
			}
			else
			{
				Clock.SetActive(false);
				Baloons.SetActive(true);
				NextButton.SetActive(true);
				isDone = true;
				Destroy(gameObject);
			}

		}


	}

	void onComplete()
	{
	}

}

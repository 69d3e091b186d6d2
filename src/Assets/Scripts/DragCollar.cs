/*
 * Lets the player drag this collar with the mouse, and releasing it tweens it back to a rest
 * position. Touching the pointer target during a drag completes the step: the clock and pointer
 * are hidden, the collar for the chosen character is shown, the stars restart, balloons appear,
 * the Next object slides in and the dragged object is destroyed.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragCollar : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject pointer;

	public GameObject Clock;

	public GameObject Collars;

	public GameObject Baloons;

	public GameObject Next;

	public GameObject StarParticles;

	private void OnMouseDown()
	{
		this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		// Stores the gap between the object and the cursor's world point so the object does not
		// jump onto the cursor when the drag starts.
		this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		this.pointer.SetActive(true);
		base.gameObject.GetComponent<ScaleTo>().enabled = false;
	}

	private void OnMouseUp()
	{
		iTween.MoveTo(base.gameObject, new Vector3(0f, -4.17f, 0f), 0.2f);
		this.pointer.SetActive(false);
		base.gameObject.GetComponent<ScaleTo>().enabled = true;
	}

	private void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		base.transform.position = curPosition;
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.pointer.GetComponent<BoxCollider>().bounds))
		{
			this.Clock.SetActive(false);
			this.pointer.SetActive(false);
			// The Collars child at index characterID is the one shown, so the children must be
			// ordered by character ID.
			this.Collars.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
			// Deactivating and then reactivating restarts the particles even if they were already
			// active.
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
			this.Baloons.SetActive(true);
			iTween.MoveTo(this.Next, iTween.Hash(new object[]
			{
				"x",
				2.44f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void onComplete()
	{
	}
}

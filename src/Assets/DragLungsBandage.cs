/*
 * Runs the bandage step. Pressing rotates and scales the bandage and shows the pointer over
 * BanApply, and dragging makes it follow the cursor until the bandage's own box overlaps the
 * pointer. It then snaps onto the pointer and slides 6 units down over 3 s while BanApply's y
 * scale grows to 1. onComplete runs when that scale tween ends: it hides the clock, shows the
 * balloons, slides the next button in, replays the stars and removes this component. isDrag and
 * isColide are both set on the overlap, and they lock out further dragging, pressing and
 * resetting.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLungsBandage : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Pointer;

	public GameObject Clock;

	public GameObject BanApply;

	private int count;

	private bool isDrag;

	private bool isColide;

	public GameObject Baloons;

	public GameObject NextButton;

	public GameObject StarParticle;

	private void OnMouseDown()
	{
		if (!isColide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			// The offset keeps the grab point under the cursor while dragging.
			offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			iTween.RotateTo(base.gameObject, iTween.Hash("z", 90f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			Pointer.transform.position = BanApply.transform.position;
			Pointer.SetActive(value: true);
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	private void OnMouseUp()
	{
		// The release reset checks isDrag. Once the overlap has set it, letting go no longer pulls
		// the bandage back to (0, -3.63).
		if (!isDrag)
		{
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			iTween.RotateTo(base.gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(base.gameObject, new Vector3(0f, -3.63f, 0f), 0.2f);
			Pointer.SetActive(value: false);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}

	private void OnMouseDrag()
	{
		if (isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		base.transform.position = position;
		// The hit test uses this object's own BoxCollider, which the RequireComponent attribute
		// guarantees.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isDrag = true;
			isColide = true;
			Pointer.SetActive(value: false);
			// Snapping to the pointer first makes the 6-unit downward slide always start from the
			// same spot.
			base.gameObject.transform.position = Pointer.transform.position;
			iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.position.y - 6f, "time", 3f, "easetype", iTween.EaseType.linear));
			// The completion callback hangs on BanApply's scale tween, which runs the same 3 s as
			// the slide.
			iTween.ScaleTo(BanApply, iTween.Hash("y", 1f, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "onComplete"));
		}
	}

	private void onComplete()
	{
		Clock.SetActive(value: false);
		Baloons.SetActive(value: true);
		StarParticle.SetActive(value: false);
		StarParticle.SetActive(value: true);
		iTween.MoveTo(NextButton, iTween.Hash("x", 2.52f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(base.gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		// Only the component is removed, so the bandage can finish its slide off to x -8.
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragLungsBandage>());
	}
}

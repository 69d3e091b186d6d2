/*
 * Runs the marker step. Pressing rotates and scales the marker and shows the pointer at Lines, and
 * dragging makes it follow the cursor until its child 0 box overlaps the pointer. It then snaps to
 * an offset from the pointer, slides down over 3 s and scales Lines to full size. When that scale
 * ends, onComplete replays the stars, slides the marker off, brings NextTool to x 0 and removes
 * this component. IsDrag and isCollide are both set on the overlap, and they lock out further
 * dragging, pressing and resetting.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLungsMarker : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Pointer;

	public GameObject Lines;

	public GameObject NextTool;

	public GameObject StarParticle;

	private bool isCollide;

	private bool IsDrag;

	private void OnMouseDown()
	{
		if (!isCollide)
		{
			IsDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointer.transform.position = Lines.transform.position;
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, -75f), 0.2f);
			iTween.ScaleTo(base.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
			Pointer.SetActive(value: true);
		}
	}

	private void OnMouseUp()
	{
		// The release reset runs only before the overlap and returns the marker to (0, -4.08) at
		// its -31° rest angle.
		if (!IsDrag)
		{
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, -31f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.08f, 0f), 0.2f);
			Pointer.SetActive(value: false);
		}
	}

	private void OnMouseDrag()
	{
		if (IsDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		base.transform.position = position;
		// Child 0 serves as the marker's tip for the hit test, rather than the root collider.
		if (base.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			IsDrag = true;
			isCollide = true;
			Pointer.SetActive(value: false);
			// The snap puts the marker 0.93 right of and 0.8 below the pointer. The tween then
			// moves it to 6.15 below the pointer, so it travels 5.35 units over 3 s.
			base.gameObject.transform.position = new Vector3(Pointer.transform.position.x + 0.93f, Pointer.transform.position.y - 0.8f, 0f);
			iTween.MoveTo(base.gameObject, iTween.Hash("y", Pointer.transform.position.y - 6.15f, "time", 3f, "easetype", iTween.EaseType.linear));
			// The completion callback hangs on Lines' 3 s scale tween, which matches the slide's
			// duration.
			iTween.ScaleTo(Lines, iTween.Hash("x", 1f, "y", 1f, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "onComplete"));
		}
	}

	private void onComplete()
	{
		StarParticle.SetActive(value: false);
		StarParticle.SetActive(value: true);
		iTween.MoveTo(base.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragLungsMarker>());
	}
}

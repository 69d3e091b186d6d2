/*
 * Lets the player drag this object onto the pointer target, then plays a short placement sequence.
 * Pressing shows the pointer and pauses ScaleTo, and releasing early tweens the object back to its
 * rest spot. Once its box bounds overlap the pointer's during a drag, isDone locks all mouse
 * input. One second later RotateBone starts the tweens. When the Bone's tween finishes, onComplete
 * runs here, restarts the stars, brings in the drill and slides this object away before destroying
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBonePlacer : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject pointer;
	public GameObject Bone;
	public GameObject drill;
	public GameObject StarParticles;
	/// <summary>
	/// Set only in OnMouseDrag and never cleared, so the placement happens once per instance.
	/// </summary>
	private bool isDone;
	private void OnMouseDown()
	{
		if (!isDone)
		{
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			this.pointer.SetActive(true);
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 22f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isDone)
		{
			base.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			// Returns the object to its start position over 0.2 seconds.
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.05f, 0f), 0.2f);
			this.pointer.SetActive(false);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 48f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDone)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		// Overlap is checked on every drag frame, so a brief touch of the pointer's bounds
		// completes the placement.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.pointer.GetComponent<BoxCollider>().bounds))
		{
			this.isDone = true;
			this.pointer.SetActive(false);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 29f);
			base.gameObject.transform.position = new Vector3(-0.74f, -0.65f, 0f);
			// Called by name, so renaming RotateBone would break this step.
			this.Invoke("RotateBone", 1f);
		}
	}
	public void RotateBone()
	{
		this.Bone.GetComponent<AudioSource>().enabled = true;
		// The callback is aimed at this object, so onComplete here runs after the Bone's 2-second
		// turn.
		iTween.RotateTo(this.Bone, iTween.Hash(new object[]
		{
			"z",
			0f,
			"time",
			2f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"onComplete"
		}));
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"z",
			23f,
			"time",
			2f,
			"easetype",
			iTween.EaseType.linear
		}));
	}
	public void DestroyObject()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void onComplete()
	{
		this.StarParticles.SetActive(false);
		// Switching the particles off and on again restarts them.
		this.StarParticles.SetActive(true);
		this.drill.SetActive(true);
		// DestroyObject runs when this one-second move ends.
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"DestroyObject"
		}));
		iTween.MoveTo(this.drill, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
	}
}

/*
 * Lets the player drag this object and reports when it overlaps a target collider. On start it
 * slides to XPos_moveOnActive and records its rotation. A press plays the clip, enlarges or swaps
 * the sprite, may rotate it and pauses ScaleTo tweens; a release before any hit puts position,
 * scale and rotation back. While it is dragged it follows the pointer and tests box bounds each
 * frame. The first overlap sets isDragging and sends targetFunction to targetObject, and from then
 * on presses, drags and releases do nothing but play the sound.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class DragAndColide : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	private Quaternion startRotation;

	/// <summary>
	/// When set, its box bounds are checked against collisionObject instead of this object's own.
	/// </summary>
	public GameObject collidingObject;

	public GameObject collisionObject;

	public GameObject targetObject;

	public string targetFunction;

	public string targetFunctionOnClick;

	public AudioClip Pressing;

	public float XPos_moveOnActive;

	public float rotationDegree_OnClick;

	/// <summary>
	/// Zero sends targetFunction in the same drag frame; any other value waits that many seconds
	/// via Invoke. Used only on the collidingObject path.
	/// </summary>
	public float delayTime;

	public float time;

	private Vector3 startPosition;

	/// <summary>
	/// This script only ever sets it to true, never back to false.
	/// </summary>
	public bool isDragging;

	public bool rotateFlag;

	public bool sizeFlag;

	public bool changeToolFlag;

	private void Start()
	{
		if (base.gameObject.GetComponent<AudioSource>() == null)
		{
			base.gameObject.AddComponent<AudioSource>();
		}
		base.gameObject.GetComponent<AudioSource>().playOnAwake = false;
		base.gameObject.GetComponent<AudioSource>().clip = this.Pressing;
		this.startRotation = base.gameObject.transform.localRotation;
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.XPos_moveOnActive,
			"y",
			base.gameObject.transform.position.y,
			"time",
			1f,
			"easeType",
			iTween.EaseType.linear
		}));
	}

	private void OnMouseDown()
	{
		base.gameObject.GetComponent<AudioSource>().Play();
		// Recorded before the isDragging check, so it is refreshed on every press; OnMouseUp
		// returns the object here.
		this.startPosition = base.gameObject.transform.position;
		if (this.isDragging)
		{
			return;
		}
		this.targetObject.SendMessage(this.targetFunctionOnClick);
		this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		// Keeps the grab point under the pointer. Both this and OnMouseDrag convert with screen z
		// 0, so they use the same depth and the offset stays constant.
		this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		if (this.changeToolFlag)
		{
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
		}
		if (this.rotateFlag)
		{
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				base.gameObject.transform.localRotation.eulerAngles.x,
				"y",
				base.gameObject.transform.localRotation.eulerAngles.y,
				"z",
				this.rotationDegree_OnClick,
				"time",
				this.time,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		// Only an object with this exact name has its ScaleTo component turned off while held;
		// OnMouseUp turns it back on.
		if (base.gameObject.name == "picker")
		{
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
		iTween.Pause(base.gameObject, "ScaleTo");
	}

	private void OnMouseUp()
	{
		if (this.isDragging)
		{
			return;
		}
		if (base.gameObject.name == "picker")
		{
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
		iTween.Resume(base.gameObject, "ScaleTo");
		base.gameObject.transform.position = this.startPosition;
		base.gameObject.transform.localScale = new Vector3(1f, 1f);
		base.gameObject.transform.localRotation = this.startRotation;
	}

	private void OnMouseDrag()
	{
		if (this.isDragging)
		{
			return;
		}
		if (this.changeToolFlag)
		{
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
		}
		iTween.Pause(base.gameObject, "ScaleTo");
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		base.transform.position = Camera.main.ScreenToWorldPoint(mousePosition) + this.offset;
		// Without collidingObject, this object's own collider must hit collisionObject, which must
		// be active with an enabled BoxCollider. This path always calls back at once and ignores
		// delayTime.
		if (this.collidingObject == null && this.collisionObject.activeSelf && this.collisionObject.GetComponent<BoxCollider>() != null && this.collisionObject.GetComponent<BoxCollider>().enabled)
		{
			if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.collisionObject.GetComponent<BoxCollider>().bounds))
			{
				this.isDragging = true;
				Debug.Log("colliding");
				base.gameObject.transform.localScale = new Vector3(1f, 1f);
				this.targetObject.SendMessage(this.targetFunction);
			}
		}
		else if (this.collidingObject != null && this.collisionObject.activeSelf && this.collisionObject.GetComponent<BoxCollider>() != null && this.collisionObject.GetComponent<BoxCollider>().enabled && this.collidingObject.GetComponent<BoxCollider>().bounds.Intersects(this.collisionObject.GetComponent<BoxCollider>().bounds))
		{
			this.isDragging = true;
			Debug.Log("colliding");
			// Example: with delayTime 0.5, isDragging is set now and targetFunction is sent half a
			// second later through CallTargetFunction, while further drag frames return early.
			if (this.delayTime == 0f)
			{
				base.gameObject.transform.localScale = new Vector3(1f, 1f);
				this.targetObject.SendMessage(this.targetFunction);
			}
			else
			{
				base.Invoke("CallTargetFunction", this.delayTime);
			}
		}
	}

	/// <summary>
	/// Resets scale to 1 before sending, like the immediate paths.
	/// </summary>
	public void CallTargetFunction()
	{
		base.gameObject.transform.localScale = new Vector3(1f, 1f);
		this.targetObject.SendMessage(this.targetFunction);
	}
}

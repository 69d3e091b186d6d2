/*
 * Drives a stitching step. The needle slides in on start and is then dragged with the mouse. Each
 * time it reaches the active needle-point target, it is snapped beside the target, swept left and
 * rotated, and the tween's completion handler advances to the next stitch image. After six
 * stitches it restarts the star particles, hides itself and slides the bandage in; otherwise it
 * returns to its rest pose for another pass. IsDone blocks mouse handling while a stitch animation
 * runs.
 */
using UnityEngine;

public class NeedelScript : MonoBehaviour
{
	public GameObject StarParticles;

	public GameObject Bandage;

	public GameObject NeedelPoint;

	public GameObject WoundS;

	public GameObject Cut;

	private int WoundCount = 1;

	/// <summary>
	/// Indexes the children of WoundS; the child at this index is the one currently shown.
	/// </summary>
	private int stitchcount;

	private Vector3 ScreenPoint;

	private Vector3 Offset;

	public int count;

	private bool IsDone;

	/// <summary>
	/// Stops further drag handling once a stitch has started; OnMouseDown clears it again after
	/// onComplete has reset IsDone.
	/// </summary>
	private bool isDragging;

	private void Start()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		if (!this.IsDone)
		{
			this.NeedelPoint.SetActive(true);
			this.WoundS.SetActive(true);
			this.IsDone = false;
			this.isDragging = false;
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.ScreenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.Offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	private void OnMouseUp()
	{
		if (!this.IsDone)
		{
			this.NeedelPoint.SetActive(false);
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				50f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			base.gameObject.transform.position = new Vector3(0f, -4.35f, 0f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}

	private void OnMouseDrag()
	{
		if (this.isDragging)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.Offset;
		base.transform.position = curPosition;
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.NeedelPoint.GetComponent<BoxCollider>().bounds) && this.NeedelPoint.GetComponent<BoxCollider>().enabled)
		{
			base.gameObject.GetComponent<AudioSource>().enabled = true;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			this.IsDone = true;
			this.isDragging = true;
			// Moves the target 0.6 units down so the next stitch lands lower; it is hidden now and
			// shown again on the next mouse press.
			this.NeedelPoint.transform.position = new Vector3(this.NeedelPoint.transform.position.x, this.NeedelPoint.transform.position.y - 0.6f);
			this.NeedelPoint.SetActive(false);
			base.gameObject.transform.position = new Vector3(this.NeedelPoint.transform.position.x + 1.5f, this.NeedelPoint.transform.position.y + 0.4f);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				base.gameObject.transform.position.x - 2.7f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			// The rotation starts 0.2 seconds into the 0.5-second sweep, and its 0.32-second run
			// ends at about 0.52 seconds, when onComplete is called.
			base.Invoke("RotateObject", 0.2f);
		}
	}

	public void RotateObject()
	{
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"z",
			160f,
			"time",
			0.32f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"oncomplete",
			"onComplete",
			"oncompletetarget",
			base.gameObject
		}));
	}

	public void onComplete()
	{
		this.Cut.SetActive(false);
		base.gameObject.GetComponent<AudioSource>().enabled = false;
		// Swaps the shown wound child for the next one; after six stitches, stitchcount reaches 6,
		// so WoundS needs at least seven children for GetChild to succeed.
		this.WoundS.transform.GetChild(this.stitchcount).gameObject.SetActive(false);
		this.stitchcount++;
		this.count++;
		this.WoundS.transform.GetChild(this.stitchcount).gameObject.SetActive(true);
		// count and stitchcount rise together, so the sixth completed stitch ends the step.
		if (this.count == 6)
		{
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
			base.gameObject.SetActive(false);
			this.Bandage.SetActive(true);
			iTween.MoveTo(this.Bandage, iTween.Hash(new object[]
			{
				"x",
				0f,
				"time",
				0.7f,
				"easetype",
				iTween.EaseType.linear
			}));
		}
		else
		{
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				50f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			base.gameObject.transform.position = new Vector3(0f, -4.35f, 0f);
			// Clearing IsDone lets the next mouse press start another stitch.
			this.IsDone = false;
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
}

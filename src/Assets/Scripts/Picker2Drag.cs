/*
 * Runs a pick-and-place step with a draggable picker. Pressing the picker swings the tray into
 * view. Dragging it onto the tray loads it, showing its child and hiding its mesh, and sends the
 * tray away. Dragging the loaded picker onto the PickerStuff1 target then swaps the skin and screw
 * objects, locks the picker and brings in the needle after 0.2 seconds. Releasing before
 * completion returns the picker and tray to their rest places.
 */
using UnityEngine;
using UnityEngine.UI;

public class Picker2Drag : MonoBehaviour
{
	public GameObject needle;

	public GameObject Screws;

	public GameObject SkinAfter;

	public GameObject skinLayer;

	public GameObject StarParticles;

	public GameObject IceCubes;

	public GameObject Tray;

	public GameObject PickerStuff1;

	private Vector3 ScreenPoint;

	private Vector3 Offset;

	public bool IsDone;

	private int count;

	private bool isDragging;

	private void Start()
	{
		// Completion turns this collider off again, so the target is only hit-testable until the
		// step ends.
		PickerStuff1.GetComponent<BoxCollider>().enabled = true;
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		if (!IsDone)
		{
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				0f,
				"time",
				0.3f
			}));
			iTween.MoveTo(Tray, iTween.Hash(new object[]
			{
				"x",
				-1.78f,
				"time",
				0.7f,
				"easetype",
				iTween.EaseType.linear
			}));
			ScreenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			Offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	private void OnMouseUp()
	{
		if (!IsDone)
		{
			base.gameObject.transform.position = new Vector3(0.05f, -3.95f);
			iTween.MoveTo(Tray, iTween.Hash(new object[]
			{
				"x",
				-5f,
				"time",
				0.7f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				30f,
				"time",
				0.3f
			}));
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
		// The child-active test means the picker must already have been loaded at the tray, which
		// the block below does.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff1.GetComponent<BoxCollider>().bounds) && base.gameObject.transform.GetChild(0).gameObject.activeSelf)
		{
			this.IsDone = true;
			this.isDragging = true;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			// With its collider off, the picker no longer passes the tray test below and stops
			// receiving mouse events.
			base.gameObject.GetComponent<BoxCollider>().enabled = false;
			this.SkinAfter.SetActive(false);
			this.Screws.SetActive(false);
			this.skinLayer.SetActive(true);
			this.PickerStuff1.SetActive(false);
			this.PickerStuff1.GetComponent<BoxCollider>().enabled = false;
			base.gameObject.transform.position = new Vector3(0.05f, -3.95f);
			base.Invoke("AllDone", 0.2f);
		}
		// The collider test skips this block in the frame the step completes, because the block
		// above has just disabled the collider.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Tray.GetComponent<BoxCollider>().bounds) && base.gameObject.GetComponent<BoxCollider>().enabled)
		{
			this.PickerStuff1.SetActive(true);
			this.Tray.transform.GetChild(0).gameObject.SetActive(false);
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			iTween.MoveTo(this.Tray, iTween.Hash(new object[]
			{
				"x",
				-5f,
				"time",
				0.7f,
				"easetype",
				iTween.EaseType.linear
			}));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	/// <summary>
	/// Restarts the star particles, slides the needle in, and moves the tray and picker off to x
	/// -7, all over 0.5 seconds.
	/// </summary>
	public void AllDone()
	{
		this.StarParticles.SetActive(false);
		this.StarParticles.SetActive(true);
		this.needle.SetActive(true);
		iTween.MoveTo(this.needle, iTween.Hash(new object[]
		{
			"x",
			-0.2f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.Tray, iTween.Hash(new object[]
		{
			"x",
			-7f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-7f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
	}
}

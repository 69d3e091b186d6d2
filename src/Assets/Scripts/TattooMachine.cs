/*
 * Runs a tracing step with a dragged tool. Start collects every object tagged Mask and Collider.
 * While dragging, the tool's first child hides each enabled Mask it touches and counts each
 * enabled Collider once, growing the progress bar. On the thirteenth counted collider the tool
 * locks, the mask parent is hidden and the skin parts appear. After 0.3 seconds the tool slides
 * off and the forceps slide in.
 */
using UnityEngine;

public class TattooMachine : MonoBehaviour
{
	public GameObject Forcep;

	public GameObject SkinParts;

	public GameObject maskOBJ;

	public GameObject[] Mask;

	public GameObject[] EndCollider;

	public GameObject Clone;

	public GameObject PBar;

	public GameObject Pointer;

	private Vector3 ScreenPoint;

	private Vector3 Offset;

	private bool isDone;

	public int count;

	private bool isDragging;

	private bool IsDone;

	private void Start()
	{
		this.maskOBJ.SetActive(true);
		// The bar fill starts at zero height; each counted collider adds 0.2 to its y scale.
		this.PBar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f, 0f, 1f);
		// Tag searches return only active objects, so these arrays are filled after maskOBJ is
		// activated above; any Inspector values are replaced.
		this.Mask = GameObject.FindGameObjectsWithTag("Mask");
		this.EndCollider = GameObject.FindGameObjectsWithTag("Collider");
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		if (!this.isDone)
		{
			this.PBar.SetActive(true);
			this.Pointer.SetActive(true);
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				20f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.ScreenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.Offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}

	private void OnMouseUp()
	{
		if (!this.isDone)
		{
			this.PBar.SetActive(false);
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				0f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			// A release before completion returns the tool to its rest position and stops its
			// sound; masks already erased stay hidden.
			base.gameObject.transform.position = new Vector3(0f, -3.91f, -0.85f);
			base.gameObject.GetComponent<AudioSource>().enabled = false;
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
		for (int i = 0; i < this.Mask.Length; i++)
		{
			if (base.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(this.Mask[i].gameObject.GetComponent<BoxCollider>().bounds) && this.Mask[i].gameObject.GetComponent<BoxCollider>().enabled)
			{
				this.Pointer.GetComponent<MeshRenderer>().enabled = false;
				base.gameObject.GetComponent<AudioSource>().enabled = true;
				this.Mask[i].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < this.EndCollider.Length; i++)
		{
			if (base.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(this.EndCollider[i].gameObject.GetComponent<BoxCollider>().bounds) && this.EndCollider[i].gameObject.GetComponent<BoxCollider>().enabled)
			{
				this.count++;
				// Disabling the collider makes each one count only once, even if the tool passes
				// over it again.
				this.EndCollider[i].gameObject.GetComponent<BoxCollider>().enabled = false;
				Debug.Log(this.count);
				this.PBar.transform.GetChild(0).transform.localScale = new Vector3(1f, this.PBar.transform.GetChild(0).transform.localScale.y + 0.2f, 1f);
				// Completion needs at least 13 tagged colliders; with 13, the bar's y scale
				// reaches 2.6.
				if (this.count == 13)
				{
					this.PBar.SetActive(false);
					this.OpenCamera();
				}
			}
		}
	}

	public void OpenCamera()
	{
		base.gameObject.GetComponent<AudioSource>().enabled = false;
		// Together these flags stop further drags and presses.
		this.isDragging = true;
		this.isDone = true;
		this.maskOBJ.SetActive(false);
		this.SkinParts.SetActive(true);
		base.gameObject.transform.position = new Vector3(0f, -3.91f, -0.85f);
		base.Invoke("AllDone", 0.3f);
	}

	public void AllDone()
	{
		this.Forcep.SetActive(true);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.Forcep, iTween.Hash(new object[]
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

/*
 * Runs a screwdriver that is dragged onto each loose screw in Screw's child order, with count as
 * the index of the next screw. On a hit it hides its own renderer and shows ScrewDriverAnim beside
 * the matching tightened screw; 1.5 s later OpenDrag swaps that screw from its loose child to its
 * tightened child. The two groups are paired by child index, so ScrewAfterTigt needs at least as
 * many children as Screw. After the last screw, Next slides in and the driver leaves, then
 * onComplete shows the balloons and destroys the animation and the driver.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragEScrewDriver : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Screw;
	public GameObject ScrewAfterTigt;
	public GameObject ScrewDriverAnim;
	public GameObject Baloons;
	public GameObject Next;
	public GameObject Clock;
	private bool isCollide;
	private bool isDrag;
	private int count;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			// The pointer marks the screw at index count, so each press points at the next screw
			// still to tighten.
			this.Pointer.transform.position = this.Screw.transform.GetChild(this.count).transform.position;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			this.Pointer.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.2f, 0f), 0.2f);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -25f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			this.Pointer.SetActive(false);
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		if (base.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.isCollide = true;
			this.isDrag = true;
			this.Pointer.SetActive(false);
			this.ScrewDriverAnim.SetActive(true);
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.ScrewDriverAnim.transform.position = new Vector3(this.ScrewAfterTigt.transform.GetChild(this.count).transform.position.x - 0.84f, this.ScrewAfterTigt.transform.GetChild(this.count).transform.position.y - 0.46f, 0f);
			this.Invoke("OpenDrag", 1.5f);
			// count is raised before OpenDrag runs, so OpenDrag works on count - 1: with four
			// screws, the fourth hit makes count 4, which is no longer below 4 and takes the
			// finishing branch.
			this.count++;
		}
	}
	public void OpenDrag()
	{
		if (this.count < this.Screw.transform.childCount)
		{
			this.ScrewDriverAnim.SetActive(false);
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			this.ScrewAfterTigt.transform.GetChild(this.count - 1).gameObject.SetActive(true);
			this.Screw.transform.GetChild(this.count - 1).gameObject.SetActive(false);
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.2f, 0f), 0.2f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			this.isCollide = false;
		}
		else
		{
			this.ScrewDriverAnim.SetActive(false);
			this.Screw.transform.GetChild(this.count - 1).gameObject.SetActive(false);
			this.ScrewAfterTigt.transform.GetChild(this.count - 1).gameObject.SetActive(true);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 3f);
			// The finishing branch leaves isCollide true, so later presses are ignored and never
			// ask for a screw past the last index.
			this.Clock.SetActive(false);
			iTween.MoveTo(this.Next, iTween.Hash(new object[]
			{
				"x",
				2.55f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"onComplete"
			}));
		}
	}
	/// <summary>
	/// Runs when the driver's move to x 8 ends.
	/// </summary>
	private void onComplete()
	{
		this.Baloons.SetActive(true);
		UnityEngine.Object.Destroy(this.ScrewDriverAnim);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

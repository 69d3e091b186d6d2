/*
 * Runs a drill tool that is dragged onto a pointer marking each hole in turn, with count as the
 * index of the current hole. Pressing moves the pointer to hole count, hides the drill's renderer
 * and shows its child 0; releasing without a hit restores both and returns the drill to (0,
 * -4.13). When child 1's box overlaps the pointer, the drill locks beside the hole while the hole
 * scales up over 2 s. openDrag then advances count and either frees the drill for the next hole
 * or, after the last, shows the Rod and sends the drill off to be destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragEDrill : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Holes;
	public GameObject Rod;
	public GameObject StarParticles;
	private int count;
	private bool isCollide;
	private bool isDrag;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			this.Pointer.transform.position = this.Holes.transform.GetChild(this.count).transform.position;
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.Pointer.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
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
		// The hit test uses child 1's collider, not the drill's own box.
		if (base.gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.Pointer.SetActive(false);
			iTween.ScaleTo(this.Holes.transform.GetChild(this.count).gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				2f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"openDrag"
			}));
			// The drill sits 1.1 to the right of and 0.09 below the hole while the hole grows.
			base.gameObject.transform.position = new Vector3(this.Holes.transform.GetChild(this.count).gameObject.transform.position.x + 1.1f, this.Holes.transform.GetChild(this.count).gameObject.transform.position.y - 0.09f, 0f);
			this.isCollide = true;
			this.isDrag = true;
		}
	}
	public void openDrag()
	{
		this.count++;
		// With three holes, counts 1 and 2 free the drill again and count 3 finishes; isDrag stays
		// true until the next press clears it.
		if (this.count < this.Holes.transform.childCount)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			this.isCollide = false;
		}
		else
		{
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
			this.Rod.SetActive(true);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"onComplete"
			}));
			iTween.MoveTo(this.Rod, iTween.Hash(new object[]
			{
				"x",
				0f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
		}
	}
	private void onComplete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

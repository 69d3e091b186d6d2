/*
 * Runs a rod tool that is placed once. Pressing straightens it, lifts it to scale 1.2 and shows
 * the pointer at (0, -1.22); releasing before a hit sends it back to (0, -4.13), tilted -30
 * degrees. When its box overlaps the pointer, it snaps to (0, -1.18), turns on its sound, draws at
 * sorting order 7, brings the Screw object in to x 0 and restarts the stars.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragERod : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Screw;
	public GameObject StarParticles;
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
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			base.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			this.Pointer.transform.position = new Vector3(0f, -1.22f, 0f);
			this.Pointer.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		// Checks isDrag rather than isCollide; a hit sets both to true together, so a release
		// after placement leaves the rod where it snapped.
		if (!this.isDrag)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -30f);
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
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.isCollide = true;
			this.isDrag = true;
			this.Pointer.SetActive(false);
			base.gameObject.transform.position = new Vector3(0f, -1.18f, 0f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.Screw.SetActive(true);
			base.gameObject.GetComponent<AudioSource>().enabled = true;
			base.gameObject.GetComponent<tk2dSprite>().SortingOrder = 7;
			iTween.MoveTo(this.Screw, iTween.Hash(new object[]
			{
				"x",
				0f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
		}
	}
	private void onComplete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

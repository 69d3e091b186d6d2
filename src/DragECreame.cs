/*
 * Runs a cream tool that is dragged onto each of three wound spots; each spot then fades out while
 * the cream plays its sound. Pressing shows the hint under the first three wound children, and
 * releasing without a hit hides them and sends the cream back to rest. When the dragged box
 * overlaps a spot with alpha above zero, OnMouseDrag locks onto it and stores its index in Id.
 * Update then fades that spot frame by frame. Once it is gone, Update either frees the cream for
 * the next spot or, on the third, runs onComplete, which destroys the whole wound, slides the
 * blanket in and destroys the cream.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragECreame : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Wound;
	public GameObject Blanket;
	public GameObject StarParticles;
	private int count;
	private int Id;
	private bool isDrag;
	private bool isFading;
	private bool isCollide;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			iTween.ScaleTo(base.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
			// Expects the wound to have at least three children, each with a hint child at index
			// 0.
			this.Wound.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
			this.Wound.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
			this.Wound.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			this.Wound.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
			this.Wound.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
			this.Wound.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.04f, 0f), 0.2f);
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 331f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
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
		for (int i = 0; i < this.Wound.transform.childCount; i++)
		{
			if (this.Wound.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0f && base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Wound.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
			{
				// Turns off only this spot's hint renderer, so that hint stays invisible even when
				// later presses activate the hint objects again.
				this.Wound.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
				this.isCollide = true;
				this.isDrag = true;
				this.isFading = true;
				base.gameObject.GetComponent<AudioSource>().enabled = true;
				iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.2f);
				iTween.MoveTo(base.gameObject, new Vector3(this.Wound.transform.GetChild(i).transform.position.x + 1f, this.Wound.transform.GetChild(i).transform.position.y + 1.8f, 0f), 0.2f);
				// Turning child 0 off and on restarts it for each new spot.
				base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				this.Id = i;
			}
		}
	}
	private void Update()
	{
		if (this.isFading)
		{
			if (this.Wound.transform.GetChild(this.Id).GetComponent<tk2dSprite>().color.a > 0f)
			{
				// Alpha drops by 0.009 each frame, not each second: from 1 it is still 0.001 after
				// 111 frames and goes below zero on the 112th, and the frame after that takes the
				// else branch.
				this.Wound.transform.GetChild(this.Id).GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, this.Wound.transform.GetChild(this.Id).GetComponent<tk2dSprite>().color.a - 0.009f);
			}
			else
			{
				base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.isFading = false;
				// count rises only when a spot finishes fading, so the third finished spot ends
				// the task; a spot already at zero alpha is skipped by OnMouseDrag and is never
				// counted.
				this.count++;
				if (this.count == 3)
				{
					base.gameObject.GetComponent<AudioSource>().enabled = false;
					this.onComplete();
				}
				else
				{
					base.gameObject.GetComponent<AudioSource>().enabled = false;
					this.isCollide = false;
					iTween.MoveTo(base.gameObject, new Vector3(0f, -4.04f, 0f), 0.2f);
					iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 331f), 0.2f);
					base.gameObject.GetComponent<ScaleTo>().enabled = true;
				}
			}
		}
	}
	public void DestroyObect()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void onComplete()
	{
		this.StarParticles.SetActive(false);
		this.StarParticles.SetActive(true);
		UnityEngine.Object.Destroy(this.Wound);
		this.Blanket.SetActive(true);
		// Both tweens start together; the cream is destroyed when the blanket's 1 s move ends,
		// after its own 0.5 s move off screen.
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.Blanket, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"DestroyObect"
		}));
	}
}

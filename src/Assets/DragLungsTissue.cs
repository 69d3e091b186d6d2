/*
 * Runs the tissue step that wipes away dirt. Pressing hides the tissue's own renderer and shows
 * TissueAfterPick, the pointer and a progress bar. While TissueAfterPick's box overlaps the dirt,
 * each drag frame fades the dirt and grows the bar. Once the dirt's alpha is 0.2 or lower, the
 * step finishes: the bar is hidden, the dirt is destroyed, the stars play, the tissue slides off
 * and NextTool moves in. The tissue object is destroyed when NextTool's tween ends.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLungsTissue : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Dirt;

	public GameObject NextTool;

	public GameObject TissueAfterPick;

	public GameObject StarParticles;

	public GameObject Pointer;

	public GameObject Pbar;

	private bool isDone;

	private void OnMouseDown()
	{
		if (!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			// The tissue's own mesh is hidden while TissueAfterPick stands in for it during the
			// drag. OnMouseUp swaps them back.
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			TissueAfterPick.SetActive(value: true);
			Pointer.transform.position = Dirt.transform.position;
			Pointer.SetActive(value: true);
			Pbar.SetActive(value: true);
		}
	}

	private void OnMouseUp()
	{
		if (!isDone)
		{
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo(base.gameObject, new Vector3(0f, -3.92f, 0f), 0.2f);
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			TissueAfterPick.SetActive(value: false);
			// The wiping sound runs only while rubbing and stops on release.
			base.gameObject.GetComponent<AudioSource>().enabled = false;
			Pointer.SetActive(value: false);
		}
	}

	private void OnMouseDrag()
	{
		if (!isDone)
		{
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			base.transform.position = position;
			if (TissueAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Dirt.GetComponent<BoxCollider>().bounds))
			{
				Pointer.SetActive(value: false);
				base.gameObject.GetComponent<AudioSource>().enabled = true;
				// Each overlapping frame lowers alpha by 0.011 and raises the bar child's y scale
				// by 0.013. From alpha 1 it takes 73 frames to fall to about 0.197, which adds
				// about 0.95 to the bar, and the next overlapping frame finishes the step.
				if (Dirt.GetComponent<tk2dSprite>().color.a > 0.2f)
				{
					Dirt.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Dirt.GetComponent<tk2dSprite>().color.a - 0.011f);
					Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.013f, 1f);
				}
				else if (Dirt.GetComponent<tk2dSprite>().color.a <= 0.2f)
				{
					Pbar.SetActive(value: false);
					// Setting isDone makes every mouse handler ignore input from here on.
					isDone = true;
					Dirt.GetComponent<MeshRenderer>().enabled = false;
					onComplete();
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
		UnityEngine.Object.Destroy(Dirt);
		StarParticles.SetActive(value: false);
		StarParticles.SetActive(value: true);
		base.gameObject.GetComponent<AudioSource>().enabled = false;
		iTween.MoveTo(base.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// DestroyObect runs on this tissue object only after NextTool's 1 s move ends, well after
		// the 0.5 s slide off has finished.
		iTween.MoveTo(NextTool, iTween.Hash("y", 0f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "DestroyObect"));
	}
}

/*
 * Runs the laser step that clears germs. While the laser is dragged, its child 0 box is tested
 * against each active child of germs. Every hit shows child 1 and shrinks that germ by 0.007 per
 * axis per frame, until its x scale is at most 0.4; the germ is then hidden, along with the
 * Gpointers marker that has the same index. When the last germ is hidden, the laser stops
 * accepting input, brings in NextTool, replays the sound particles and slides away. onComplete
 * then destroys germs and the laser itself.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLungsLazer : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject germs;

	public GameObject NextTool;

	public GameObject Gpointers;

	public GameObject SoundParticles;

	private bool isDone;

	private int count;

	private void OnMouseDown()
	{
		if (isDone)
		{
			return;
		}
		screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		base.gameObject.transform.GetChild(0).gameObject.SetActive(value: true);
		Gpointers.SetActive(value: true);
		base.gameObject.GetComponent<ScaleTo>().enabled = false;
	}

	private void OnMouseUp()
	{
		if (!isDone)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -3.91f, 0f), 0.2f);
			base.gameObject.transform.GetChild(0).gameObject.SetActive(value: false);
			// Child 1, the active beam, is hidden on release and shown again only on contact with
			// a germ.
			base.gameObject.transform.GetChild(1).gameObject.SetActive(value: false);
			Gpointers.SetActive(value: false);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}

	private void OnMouseDrag()
	{
		if (isDone)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		base.transform.position = position;
		// Germ children and Gpointers children are paired by index i, so both need the same order
		// and Gpointers needs at least as many children.
		for (int i = 0; i < germs.transform.childCount; i++)
		{
			if (!base.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(germs.transform.GetChild(i).GetComponent<BoxCollider>().bounds) || !germs.transform.GetChild(i).gameObject.activeSelf)
			{
				continue;
			}
			base.gameObject.transform.GetChild(1).gameObject.SetActive(value: true);
			// Hidden germs are skipped by the activeSelf check. A germ at x scale 0.5 needs 15
			// frames of contact, since 0.1 / 0.007 ≈ 14.3, before it falls to 0.4 or below and is
			// hidden. Shrinking also sets z to 0.
			if (!(germs.transform.GetChild(i).transform.localScale.x > 0.4))
			{
				germs.transform.GetChild(i).gameObject.SetActive(value: false);
				// count holds how many germs were hidden earlier, so this hide is the last one
				// when count equals childCount - 1. With 5 germs, four hides raise count to 4, and
				// the fifth hide finishes the step.
				if (count == germs.transform.childCount - 1)
				{
					UnityEngine.Object.Destroy(Gpointers);
					isDone = true;
					NextTool.SetActive(value: true);
					SoundParticles.SetActive(value: false);
					SoundParticles.SetActive(value: true);
					iTween.MoveTo(NextTool, iTween.Hash("y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
					// onComplete fires after the 1 s slide to x -8 and destroys both germs and the
					// whole laser object.
					iTween.MoveTo(base.gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "onComplete"));
				}
				else
				{
					Gpointers.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
					count++;
				}
			}
			else
			{
				germs.transform.GetChild(i).transform.localScale = new Vector3(germs.transform.GetChild(i).transform.localScale.x - 0.007f, germs.transform.GetChild(i).transform.localScale.y - 0.007f, 0f);
			}
		}
	}

	private void onComplete()
	{
		UnityEngine.Object.Destroy(germs);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

/*
 * Handles dragging a steel plate onto the tray target. Pressing the plate straightens it and shows
 * the pointer hint, and releasing it returns it to its rest spot. Touching the tray while the
 * tray's collider is enabled places the plate at a fixed spot, shows the stars, removes the
 * plate's own collider and slides the screw in.
 */
using System;
using UnityEngine;

public class SteelPlateDrag : MonoBehaviour
{
	public GameObject StarParticles;

	public GameObject Screw;

	public GameObject SteelPointer;

	public GameObject Tray;

	private Vector3 ScreenPoint;

	private Vector3 Offset;

	public bool IsDone;

	private int count;

	private bool isDragging;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		if (!this.IsDone)
		{
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			this.SteelPointer.SetActive(true);
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				0f,
				"time",
				0.7f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.ScreenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			// Offset keeps the grab point under the cursor for the whole drag.
			this.Offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}

	private void OnMouseUp()
	{
		if (!this.IsDone)
		{
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			this.SteelPointer.SetActive(false);
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				20f,
				"time",
				0.7f,
				"easetype",
				iTween.EaseType.linear
			}));
			// A release before completion puts the plate back at its rest position.
			base.gameObject.transform.position = new Vector3(-0.318f, -3.894f);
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
		// The drop counts only while the tray's collider is enabled, so disabling that collider
		// elsewhere blocks it.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Tray.GetComponent<BoxCollider>().bounds) && this.Tray.GetComponent<BoxCollider>().enabled)
		{
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			this.SteelPointer.SetActive(false);
			this.IsDone = true;
			this.isDragging = true;
			base.gameObject.transform.position = new Vector3(-0.32f, 2.16f, 0f);
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.StarParticles.SetActive(true);
			// Destroying the collider stops the plate from being picked up again.
			UnityEngine.Object.Destroy(base.gameObject.GetComponent<BoxCollider>());
			this.Screw.SetActive(true);
			iTween.MoveTo(this.Screw, iTween.Hash(new object[]
			{
				"x",
				-0.12f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
		}
	}
}

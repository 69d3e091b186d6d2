/*
 * Plays a marker animation when pressed. The press hides the marker's first child, starts the
 * Animator, disables its collider so the animation runs once, and starts fading the line effect.
 * After 2.5 seconds, OnDone stops the animation, pins the marker in place, and shows the drawn
 * line and stars. 0.3 seconds later, the marker slides off and the scalpel slides in.
 */
using UnityEngine;

public class marker3Script : MonoBehaviour
{
	public GameObject Scalpel;

	public GameObject Starparticles;

	public GameObject Markerline;

	public GameObject MarkerlineObj;

	public GameObject LineEffect;

	private Vector3 screenPoint;

	private Vector3 offset;

	private bool isFade;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.isFade)
		{
			if (this.LineEffect.GetComponent<tk2dSprite>().color.a > 0f)
			{
				// Alpha drops by 0.004 per frame, so a full fade from 1 takes 250 frames; the
				// colour is set to white throughout.
				this.LineEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, this.LineEffect.GetComponent<tk2dSprite>().color.a - 0.004f);
			}
			else
			{
				this.isFade = false;
			}
		}
	}

	private void OnMouseDown()
	{
		base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		base.gameObject.GetComponent<Animator>().enabled = true;
		base.gameObject.GetComponent<BoxCollider>().enabled = false;
		this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		this.isFade = true;
		base.Invoke("OnDone", 2.5f);
	}

	public void OnDone()
	{
		base.gameObject.GetComponent<Animator>().enabled = false;
		base.gameObject.transform.position = new Vector3(-0.007f, -3.9124f, 0f);
		this.Starparticles.SetActive(true);
		this.Markerline.SetActive(true);
		this.MarkerlineObj.SetActive(false);
		base.Invoke("AllDone", 0.3f);
	}

	public void AllDone()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
		this.Scalpel.SetActive(true);
		iTween.MoveTo(this.Scalpel, iTween.Hash(new object[]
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

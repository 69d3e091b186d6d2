/*
 * Runs the syringe step. Pressing lifts and tilts the syringe and shows a pointer at the injection
 * spot, and dragging makes it follow the cursor until the InjectionCollider box meets the
 * pointer's box. On that overlap the syringe tweens into place and then calls injectPatient, which
 * pushes the plunger, empties the filler and swaps the faces. MoveOut then slides the syringe
 * away, and onComplete reveals the mask and removes this component. iscollide locks out later
 * presses and releases once the overlap has happened, and isFill lets Update fade DetEffect.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject InjectionCollider;

	public GameObject Pullar;

	public GameObject Filler;

	public GameObject Pointer;

	public GameObject DetEffect;

	public GameObject Mask;

	public GameObject HappyFace;

	public GameObject SadFace;

	public GameObject StarParticle;

	private bool isDrag;

	private bool isFill;

	private bool iscollide;

	public bool isSkincutting = false;

	private void OnMouseDown()
	{
		if (!iscollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			// The offset is the object position minus the cursor's world point, so OnMouseDrag can
			// add it back and the grab point stays under the cursor instead of the object jumping
			// to it.
			offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			base.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.8f);
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 43.63f), 0.2f);
			// DetEffect is moved to a fixed spot only when skin cutting is off and characterID is
			// 1; in every case the pointer then copies DetEffect's current position.
			if (!isSkincutting && GameManager.Instance.characterID == 1)
			{
				DetEffect.transform.position = new Vector3(-1.63f, -0.89f, 0f);
			}
			Pointer.transform.position = DetEffect.transform.position;
			Pointer.SetActive(value: true);
		}
	}

	private void OnMouseUp()
	{
		if (!iscollide)
		{
			Pointer.SetActive(value: false);
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 90f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			// A release before any overlap sends the syringe back to its rest spot at (0, -4.14)
			// and turns the idle ScaleTo back on.
			iTween.MoveTo(base.gameObject, iTween.Hash("x", 0f, "y", -4.14f, "time", 0.3f));
		}
	}

	public void injectPatient()
	{
		base.gameObject.GetComponent<AudioSource>().enabled = true;
		isFill = true;
		if (!isSkincutting)
		{
			// characterID is used as a child index, so it must be below the child count of both
			// HappyFace and SadFace.
			HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(value: false);
			SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(value: true);
		}
		// The plunger moves 0.45 left and 0.3 down over 1.7 s, then calls MoveOut. The filler's 2
		// s scale tween therefore ends 0.3 s after the syringe starts moving out.
		iTween.MoveTo(Pullar, iTween.Hash("x", Pullar.transform.position.x - 0.45f, "y", Pullar.transform.position.y - 0.3f, "time", 1.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "MoveOut"));
		iTween.ScaleTo(Filler, iTween.Hash("y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
	}

	public void MoveOut()
	{
		if (!isSkincutting)
		{
			HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(value: true);
			SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(value: false);
		}
		iTween.MoveTo(base.gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "onComplete"));
	}

	private void OnMouseDrag()
	{
		if (!isDrag)
		{
			Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
			base.transform.position = cursorPosition;
			// The hit test uses InjectionCollider's bounds, not this object's own collider.
			if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
			{
				iscollide = true;
				// isDrag stops further cursor following, and iscollide makes OnMouseDown and
				// OnMouseUp do nothing from now on.
				isDrag = true;
				Pointer.SetActive(value: false);
				iTween.RotateTo(base.gameObject, iTween.Hash("z", 124f, "time", 1f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(base.gameObject, iTween.Hash("x", Pointer.transform.position.x + 1f, "y", Pointer.transform.position.y + 0.8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "injectPatient"));
			}
		}
	}

	private void Update()
	{
		if (isFill)
		{
			if (DetEffect.GetComponent<tk2dSprite>().color.a > 0f)
			{
				// Alpha drops by 0.007 each frame and RGB is reset to white. Starting from alpha
				// 1, the fade takes about 143 frames, so its length depends on the frame rate.
				DetEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, DetEffect.GetComponent<tk2dSprite>().color.a - 0.007f);
			}
			else
			{
				isFill = false;
			}
		}
	}

	private void onComplete()
	{
		iTween.MoveTo(Mask, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		StarParticle.SetActive(value: false);
		// Turning the particle object off and then on restarts its effect.
		StarParticle.SetActive(value: true);
		// Only this component is destroyed, so the syringe object stays in the scene.
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragInjection>());
	}
}

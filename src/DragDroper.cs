/*
 * Runs a dropper tool that is dragged onto a wound and then tapped to clear it with drops.
 * Pressing shows the pointers and lifts the dropper. Dragging makes it follow the cursor until its
 * box overlaps a wound whose sprite alpha is above zero; there it locks on and enables its tap
 * button. Each onDroperClick sends the drop particle down to the wound and then calls
 * stopparticle, which lowers the wound's alpha by 0.34, so three taps clear a wound at full alpha.
 * After the first cleared wound the dropper goes back to rest; the next one runs onComplete, which
 * brings the XrayMachine in and out when isBrain is false, or shows balloons and slides Next in
 * when it is true, and both paths end by destroying the dropper.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragDroper : MonoBehaviour
{
	public GameObject DropsParticle;
	public GameObject Wounds;
	public GameObject StarParticles;
	/// <summary>
	/// The wound the dropper is locked onto. OnMouseDrag sets it, and onDroperClick and
	/// stopparticle read it, so a lock must happen before the first tap.
	/// </summary>
	private GameObject Wound;
	public GameObject Pointers;
	public GameObject XrayMachine;
	public GameObject Baloons;
	public GameObject Next;
	private Vector3 screenPoint;
	private Vector3 offset;
	private bool isDrag;
	private bool isCollide;
	private bool isDone;
	public bool isBrain;
	/// <summary>
	/// Counts wounds cleared before the last one: at 0, a cleared wound sends the dropper back to
	/// rest; at any higher value, a cleared wound ends the task.
	/// </summary>
	private int Wcount;
	public GameObject Clock;
	private void OnMouseDown()
	{
		// Ignored while the dropper is locked on a wound. The offset is the object's position
		// minus the world point under the cursor at z 0; OnMouseDrag adds it back, so the point
		// that was grabbed stays under the cursor.
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.Pointers.SetActive(true);
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.3f
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				0f,
				"time",
				0.3f
			}));
			// The ScaleTo component is switched off while the dropper is held and switched back on
			// when it returns to rest.
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}
	private void OnMouseUp()
	{
		// When the dropper is released without locking onto a wound, it goes back to its rest pose
		// at (0, -4), rotated -43.3 degrees, over 0.3 s.
		if (!this.isCollide)
		{
			this.Pointers.SetActive(false);
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				-43.3f,
				"time",
				0.3f
			}));
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				-4f,
				"time",
				0.3f
			}));
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.3f
			}));
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
	public void FadingRedEye()
	{
		this.isDone = true;
	}
	private void OnMouseDrag()
	{
		// Once locked, further drag events do nothing until the next press after stopparticle has
		// unlocked it clears isDrag.
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		// The loop does not stop at the first hit, so if several visible wounds overlap the box,
		// the last one in child order becomes Wound.
		for (int i = 0; i < this.Wounds.transform.childCount; i++)
		{
			if (this.Wounds.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0f && base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Wounds.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
			{
				this.isDrag = true;
				this.isCollide = true;
				iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
				{
					"z",
					0f,
					"time",
					0.3f
				}));
				// Locks 0.7 to the right of and 2 above the wound, enables the tap button on child
				// 0, shows child 2 and hides the pointer at the wound's index, so Pointers needs a
				// child for each wound.
				base.gameObject.transform.position = new Vector3(this.Wounds.transform.GetChild(i).transform.position.x + 0.7f, this.Wounds.transform.GetChild(i).transform.position.y + 2f, 0f);
				base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = true;
				base.gameObject.transform.GetChild(2).gameObject.SetActive(true);
				this.Wound = this.Wounds.transform.GetChild(i).gameObject;
				this.Pointers.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	public void onDroperClick()
	{
		// The button stays off until stopparticle runs, so only one drop is in flight at a time.
		base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = false;
		this.DropsParticle.SetActive(true);
		iTween.MoveTo(this.DropsParticle, iTween.Hash(new object[]
		{
			"y",
			this.Wound.transform.position.y,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"stopparticle"
		}));
	}
	public void stopparticle()
	{
		base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = true;
		// Puts the particle back at its starting local offset so the next drop also starts from
		// the dropper.
		this.DropsParticle.transform.localPosition = new Vector3(-0.5422881f, -0.6534299f, 0f);
		this.DropsParticle.SetActive(false);
		if (this.Wound.GetComponent<tk2dSprite>().color.a > 0f)
		{
			// Resets the colour to white with 0.34 less alpha: 1 becomes 0.66, then 0.32, then
			// -0.02, so the third tap clears the wound.
			this.Wound.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, this.Wound.GetComponent<tk2dSprite>().color.a - 0.34f);
			if (this.Wound.GetComponent<tk2dSprite>().color.a <= 0f)
			{
				base.gameObject.transform.GetChild(2).gameObject.SetActive(false);
				if (this.Wcount < 1)
				{
					this.isDone = false;
					this.isCollide = false;
					this.DropsParticle.SetActive(false);
					iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
					{
						"z",
						-43.3f,
						"time",
						0.3f
					}));
					iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
					{
						"x",
						0f,
						"y",
						-4f,
						"time",
						0.3f
					}));
					iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
					{
						"x",
						1f,
						"y",
						1f,
						"time",
						0.3f
					}));
					base.gameObject.GetComponent<ScaleTo>().enabled = true;
					base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = false;
					this.Wcount++;
				}
				else
				{
					this.onComplete();
				}
			}
		}
	}
	public void MoveXrayMachine()
	{
		iTween.MoveTo(this.XrayMachine, iTween.Hash(new object[]
		{
			"y",
			-1.91f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"ShowXray"
		}));
	}
	public void ShowXray()
	{
		this.XrayMachine.transform.GetChild(0).gameObject.SetActive(true);
		// MoveXrayMachine, ShowXray, MoveMachineOut and DestroyObect form one chain, each started
		// by the previous tween's oncomplete or by this Invoke. It ends 2 s after the picture
		// shows, with the machine leaving and then both objects destroyed.
		this.Invoke("MoveMachineOut", 2f);
	}
	public void MoveMachineOut()
	{
		this.Clock.SetActive(false);
		this.Baloons.SetActive(true);
		iTween.MoveTo(this.Next, iTween.Hash(new object[]
		{
			"x",
			2.55f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.XrayMachine, iTween.Hash(new object[]
		{
			"y",
			8f,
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
	public void DestroyObect()
	{
		UnityEngine.Object.Destroy(this.XrayMachine);
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void onComplete()
	{
		// Switching the stars off and on again restarts them.
		this.StarParticles.SetActive(false);
		this.StarParticles.SetActive(true);
		if (!this.isBrain)
		{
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
				"MoveXrayMachine"
			}));
		}
		else
		{
			this.Clock.SetActive(false);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.Baloons.SetActive(true);
			// In the brain path the dropper is destroyed when Next finishes its 0.5 s slide, not
			// when the dropper's own move ends.
			iTween.MoveTo(this.Next, iTween.Hash(new object[]
			{
				"x",
				2.55f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"DestroyObect"
			}));
		}
	}
}

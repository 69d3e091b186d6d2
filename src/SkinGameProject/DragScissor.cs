/*
 * Scissor tool for two scenes, chosen by isSkinCutting. In both, overlapping pointer while
 * dragging hides the scissor mesh and shows ScissorAnim. Without skin cutting, ScissorAnim slides
 * to x -1.49 over 4 s, then onComplete brings Picker in. With skin cutting, Invoke moves Skin's
 * third child away after 3.7 s and runs onComplete after 9 s, which shows Baloons and Next. Either
 * way, DestroyScissor runs from the callback of the last iTween move. isCollide stops dragging
 * once the hit happens.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragScissor : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject pointer;
	public GameObject ScissorAnim;

	public GameObject Clock;
	public GameObject Picker;
	public GameObject Skin;
	public GameObject Next;
	public GameObject Baloons;

	/// <summary>
	/// Selects which of the two flows the handlers follow.
	/// </summary>
	public bool isSkinCutting;

	bool isCollide;

	void OnMouseDown()
	{
		if (isCollide == true)
			return;
		screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		this.gameObject.GetComponent<ScaleTo>().enabled = false;
		iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.3f));
		// With skin cutting, pointer keeps whatever position it already has, and only the other
		// flow places it at (1.43, 1.57).
		if (isSkinCutting == false)
		{
			pointer.transform.position = new Vector3(1.43f, 1.57f, 0f);
		}
		pointer.SetActive(true);


	}
	void OnMouseUp()
	{
		iTween.MoveTo(this.gameObject, new Vector3(0, -4.23f, 0), 0.2f);
		this.gameObject.GetComponent<ScaleTo>().enabled = true;

		if (isSkinCutting == false)
		{
			// The rest tilt mirrors between flows: 15 degrees without skin cutting, -15 with it.
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 15f, "time", 0.3f));

		}
		else
		{
			iTween.RotateTo(this.gameObject, iTween.Hash("z", -15f, "time", 0.3f));
		}


		pointer.SetActive(false);

	}

	void OnMouseDrag()
	{
		if (isCollide == true)
			return;

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;

		
		
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(pointer.GetComponent<BoxCollider>().bounds))
		{
			isCollide = true;
			pointer.SetActive(false);
			ScissorAnim.SetActive(true);
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;

			if (isSkinCutting == false)
			{
				iTween.MoveTo(ScissorAnim, iTween.Hash("x", -1.49f, "time", 4f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
			}else{
				// Both delays count from the hit, so the skin piece moves 5.3 s before onComplete.
				Invoke("RemoveSkin", 3.7f);
				Invoke("onComplete", 9f);

			}


		}


	}

	public void RemoveSkin()
	{
		iTween.MoveTo(Skin.transform.GetChild(2).gameObject, iTween.Hash("x", 7f, "time", 1f, "easetype", iTween.EaseType.linear));
	}

	public void DestroyScissor(){
		Destroy(this.ScissorAnim);
		Destroy(gameObject);
	}

	void onComplete()
	{
		// Stops ScissorAnim's animation and sound before sliding it off to x -8.
		ScissorAnim.GetComponent<Animator>().enabled = false;
		ScissorAnim.GetComponent<AudioSource>().enabled = false;

		iTween.MoveTo(ScissorAnim, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));

		if (isSkinCutting == false)
		{
			Picker.SetActive(true);
			iTween.MoveTo(Picker, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyScissor"));
		}
		else
		{
			Clock.SetActive(false);
			Baloons.SetActive(true);
			Next.SetActive(true);

			// Skin's first child slides to x -5, and its arrival destroys the scissor and
			// ScissorAnim.
			iTween.MoveTo(Skin.transform.GetChild(0).gameObject, iTween.Hash("x", -5f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyScissor"));
		}



	}



}

/*
 * Runs a draggable tool through three stages: drag it onto Cotton to pick the cotton up, drag it
 * onto Bottle to start a scripted dip, then rub it over CottonEffect until that sprite is fully
 * opaque. The stage is read from which objects are active: while PickerWithMedic is inactive the
 * tool still needs cotton, and once PickerWithCotton is active and Cotton inactive the Bottle dip
 * comes next. During scripted moves, isDrag and iscollide block mouse input. The dip runs as an
 * iTween oncomplete chain, ShowCottonWithMedic → MoveToolUp → MoveToolDown → BackToPosition →
 * OpenDrag, and OpenDrag lets the next press start dragging again.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSGPicker : MonoBehaviour
{
	Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the object and the cursor at press time; OnMouseDrag adds it back so
	/// the tool keeps its grab point instead of jumping to the cursor.
	/// </summary>
	Vector3 offset;

	public GameObject Cotton;
	public GameObject PickerWithCotton;
	public GameObject PickerWithMedic;
	public GameObject Bottle;
	public GameObject Pointer;
	public GameObject Marker;
	public GameObject CottonEffect;
	public GameObject HandPointer;

	public GameObject pbar;



	/// <summary>
	/// When true, OnMouseDrag returns at once. It is cleared only in OnMouseDown, which runs only
	/// while iscollide is false.
	/// </summary>
	bool isDrag;

	/// <summary>
	/// Gates OnMouseDown and OnMouseUp. It is true from the Bottle hit until OpenDrag, and again
	/// once CottonEffect is fully opaque.
	/// </summary>
	bool iscollide;



	void OnMouseDown()
	{
		if (iscollide == false)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Cotton.GetComponent<ScaleTo>().enabled = true;
			this.gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointer.transform.position = CottonEffect.transform.position;
			iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1, "time", 0.3f));
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.3f));
			// The target pointer is shown only in the last stage, once the medic picker is active.
			if (PickerWithMedic.activeSelf == true)
				Pointer.SetActive(true);

		}
	}
	void OnMouseUp()
	{
		if (iscollide == false)
		{

			// The rest position depends on the stage: x 1.8 before the medic is applied, x 0
			// after. y is the same in both.
			if (PickerWithMedic.activeSelf == false)
				iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.8f, "y", -4.197214f, "time", 0.3f));
			else
				iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", -4.197214f, "time", 0.3f));


			iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));

			Cotton.GetComponent<ScaleTo>().enabled = false;
			this.gameObject.GetComponent<ScaleTo>().enabled = true;
			Pointer.SetActive(false);
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 45f, "time", 0.3f));

			this.gameObject.GetComponent<AudioSource>().enabled = false;


		}

	}

	public void BackToPosition()
	{
		pbar.SetActive(true);
		Bottle.GetComponent<AudioSource>().enabled = false;
		PickerWithMedic.SetActive(true);
		PickerWithCotton.SetActive(false);
		// Bottle drops to y -9, off the play area.
		iTween.MoveTo(Bottle, iTween.Hash("y", -9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(this.gameObject, iTween.Hash("z", 45f, "time", 1f, "easetype", iTween.EaseType.linear));
		// OpenDrag runs only when this one-second return move completes, so input stays locked
		// until the tool is back at (0, -4.197214).
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", -4.197214f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "OpenDrag"));

	}


	public void OpenDrag()
	{
		iscollide = false;
		this.gameObject.GetComponent<ScaleTo>().enabled = true;
	}

	public void ShowCottonWithMedic()
	{
		Bottle.GetComponent<AudioSource>().enabled = true;
		// Dips 0.9 down. MoveToolUp then adds 0.5 and MoveToolDown subtracts 0.5, so
		// BackToPosition starts 0.9 below the dip's starting height.
		iTween.MoveTo(this.gameObject, iTween.Hash("y", this.gameObject.transform.position.y + -0.9f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveToolUp"));

	}

	public void MoveToolUp()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("y", this.gameObject.transform.position.y + 0.5f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveToolDown"));
	}

	public void MoveToolDown()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("y", this.gameObject.transform.position.y + -0.5f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "BackToPosition"));
	}

	void OnMouseDrag()
	{
		if (isDrag == true)
		{
			return;

		}
		this.gameObject.GetComponent<ScaleTo>().enabled = false;

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;


		// Stage one: overlapping Cotton swaps to the cotton-holding picker and hides this mesh.
		if (PickerWithMedic.activeSelf == false)
		{
			if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds))
			{

				PickerWithCotton.SetActive(true);
				HandPointer.SetActive(true);
				this.gameObject.GetComponent<MeshRenderer>().enabled = false;
				// Cotton is now inactive and PickerWithCotton active, so the Bottle check below
				// can pass in this same call if the tool also overlaps Bottle.
				Cotton.SetActive(false);

			}
		}


		if (Cotton.activeSelf == false && PickerWithCotton.activeSelf == true)
		{
			if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottle.GetComponent<BoxCollider>().bounds))
			{

				HandPointer.SetActive(false);
				// Both flags lock input for the whole dip chain. iscollide is cleared again in
				// OpenDrag.
				isDrag = true;
				iscollide = true;

				iTween.RotateTo(this.gameObject, iTween.Hash("z", 100f, "time", 1f, "easetype", iTween.EaseType.linear));
				// Moves to (-1.8, -1.8) while tilting to 100 degrees, both over 1 s. The dip chain
				// starts on arrival.
				iTween.MoveTo(this.gameObject, iTween.Hash("x", -1.8f, "y", -1.8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ShowCottonWithMedic"));

			}
		}

		if (PickerWithMedic.activeSelf == true)
		{

			

			if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
			{
				this.gameObject.GetComponent<AudioSource>().enabled = true;
				Pointer.SetActive(false);
				// Each overlapping drag call adds 0.01 to the alpha and 0.01 to the y scale of
				// pbar's first child. From alpha 0, about 100 calls reach full opacity.
				if (CottonEffect.GetComponent<tk2dSprite>().color.a < 1f)
				{

					pbar.transform.GetChild(0).transform.localScale = new Vector3(1, pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
					CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
				}
				else
				{
					isDrag = true;
					iscollide = true;

					// Slides off to x -7, then onComplete finishes the step.
					iTween.MoveTo(this.gameObject, iTween.Hash("x", -7f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));

				}
			}

			
		}




	}

	/// <summary>
	/// Hides the progress bar, slides Marker in to x 0, and destroys Bottle, Cotton and this tool.
	/// </summary>
	void onComplete()
	{
		pbar.SetActive(false);
		this.gameObject.GetComponent<AudioSource>().enabled = false;
		Marker.SetActive(true);
		iTween.MoveTo(Marker, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		Destroy(Bottle);
		Destroy(Cotton);
		Destroy(this.gameObject);

	}

}

/*
 * Wipes Blood away with a tissue that is visible only while held. On release it snaps back into
 * place at local (-0.09, 0.74). Each drag call that overlaps Blood plays the rubbing sound and
 * lowers Blood's alpha by 0.006. Once the alpha reaches 0, isDone locks all input, and onComplete
 * slides Bandage in and TissueBox out, destroying TissueBox when that move ends.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSGTissue : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;

	bool isDone;

	public GameObject TissueBox;
	public GameObject Blood;
	public GameObject Bandage;
	
	void OnMouseDown()
	{
		if (isDone == false)
		{
			screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			this.gameObject.GetComponent<MeshRenderer>().enabled = true;
			TissueBox.GetComponent<ScaleTo>().enabled = false;

		}
	}
	
	void OnMouseUp()
	{

		if (isDone == false)
		{
			// Local position, so the return point is relative to the parent transform.
			this.gameObject.transform.localPosition = new Vector3(-0.09f, 0.74f, 0f);
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;
			TissueBox.GetComponent<ScaleTo>().enabled = true;

			this.gameObject.GetComponent<AudioSource>().enabled = false;


		}
	}
	
	void OnMouseDrag()
	{
		if (isDone == true)
		{
			return;

		}

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
		
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.GetComponent<BoxCollider>().bounds)){

			this.gameObject.GetComponent<AudioSource>().enabled = true;
			// From alpha 1, 167 steps of 0.006 take it just below 0. The next overlapping call
			// then finishes the wipe.
			if (Blood.GetComponent<tk2dSprite>().color.a > 0f)
			{
				Blood.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Blood.GetComponent<tk2dSprite>().color.a - 0.006f);
			}
			else
			{
				isDone = true;
				this.gameObject.GetComponent<AudioSource>().enabled = false;
				this.gameObject.GetComponent<MeshRenderer>().enabled = false;

				onComplete();


			}

		}
		else
		{
			// The sound plays only while the tissue is over Blood.
			this.gameObject.GetComponent<AudioSource>().enabled = false;
		}
		
	}

	public void DestroyTissue()
	{
		Destroy(TissueBox);
	}

	void onComplete()
	{
		Bandage.SetActive(true);
		iTween.MoveTo(Bandage, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		// The callback targets this object, so DestroyTissue runs here when TissueBox finishes its
		// slide to x -8.
		iTween.MoveTo(TissueBox, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyTissue"));


		
	}


}

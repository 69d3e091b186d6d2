using UnityEngine;

//This script allows an object to be dragged

[RequireComponent (typeof(BoxCollider))]
public class DragTissue1 : MonoBehaviour {
	private Vector3 screenPoint;
	//Offset is how much distance between the mouse on screen and the objects origin on screen
	private Vector3 offset;
	public GameObject TissueBox;
	public GameObject Blood;
	public GameObject DustPointer;
	public GameObject StarParticles;
	public GameObject pbar;
	public GameObject NextTool;
	private int count;
	/// <summary>
	/// Set once the blood is gone. Every mouse handler then does nothing, because DustPointer has
	/// been destroyed.
	/// </summary>
	private bool isDone;

	void OnMouseDown()
	{
		if (!isDone)
		{
			//This fetches the screenspace of the object
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			//Offset is how much distance between the mouse on screen and the objects origin on screen
			//This gets the worldspace of the mouse
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			DustPointer.SetActive(true);
			TissueBox.GetComponent<ScaleTo>().enabled = false;
			pbar.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if (!isDone)
		{
			// Puts the tissue back at its fixed local rest spot and hides it.
			gameObject.transform.localPosition = new Vector3(-0.09f, 0.74f, 0);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<AudioSource>().enabled = false;
			TissueBox.GetComponent<ScaleTo>().enabled = true;
			DustPointer.SetActive(false);
		}
	}

	//This function updates the objects screen position and position in the world to match the mouse position and add in the offset
	void OnMouseDrag()
	{
		if (!isDone)
		{
			//Update the objects screen position
			Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

			//Update objects world position
			Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
			transform.position = cursorPosition;

			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.GetComponent<BoxCollider>().bounds))
			{
				
				gameObject.GetComponent<AudioSource>().enabled = true;
				// Each overlapping drag frame fades the blood alpha by 0.011 and grows the bar's y
				// scale by 0.013. Starting from alpha 1, it takes about 73 frames to reach 0.2 and
				// adds about 0.95 to the bar.
				if (Blood.GetComponent<tk2dSprite>().color.a > 0.2)
				{
					pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, pbar.transform.GetChild(0).transform.localScale.y + 0.013f, 1f);
					// RGB is forced to white, so any tint on the blood sprite is dropped.
					Blood.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Blood.GetComponent<tk2dSprite>().color.a - 0.011f);
				}
				else
				{
					Debug.Log(count);
					Blood.GetComponent<BoxCollider>().enabled = false;
					Blood.gameObject.SetActive(false);
					Destroy(DustPointer);
					isDone = true;

					gameObject.GetComponent<AudioSource>().enabled = false;
					gameObject.GetComponent<MeshRenderer>().enabled = false;
					pbar.SetActive(false);
					// The bar is set back to zero height so that a later use starts empty.
					pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, 0f, 1f);
					onComplete();
				}
			}
			else
			{
				gameObject.GetComponent<AudioSource>().enabled = false;
			}
		}
	}

	public void DestroyTissue()
	{
		Destroy(TissueBox);
	}

	void onComplete()
	{
		// Switching off and then on replays the stars even if they were already active.
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);

		NextTool.SetActive(true);
		iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));//movenewtool
		// The tween runs on TissueBox, so oncompletetarget sends DestroyTissue back to this
		// script.
		iTween.MoveTo(TissueBox, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyTissue"));//Movetissue
	}
}

/*
 * Lets the player drag a cleaning tool onto a wound to clean it. Each drag frame with overlap
 * fades the wound sprite, fills a bar and makes the tool's child sprite more opaque. Press records
 * a grab offset and shows the pointer and bar, drag moves the tool and does the cleaning, and
 * release returns it to rest. When the wound's alpha drops to the threshold, isDone locks the
 * handlers, the Picker slides in, and the tool slides out and destroys the pointer, wound and
 * itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragBloodCleaner : MonoBehaviour 
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject Wound;
	public GameObject Picker;
	public GameObject Pointer;
	public GameObject DustBar;
	public GameObject StarParticles;
	/// <summary>
	/// Set once cleaning finishes; after that, press and drag return early and release no longer
	/// resets the tool.
	/// </summary>
	bool isDone = false;
	void OnMouseDown()
	{
		if(isDone)
			return;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The offset between the tool and the cursor's world point keeps the grabbed spot
			// under the cursor in OnMouseDrag, rather than snapping the tool's origin to it.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.3f));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.3f));
			Pointer.SetActive (true);
			DustBar.SetActive (true);
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			 iTween.MoveTo (this.gameObject, new Vector3 (0f, -3.91f, 0f), 0.2f);
			iTween.RotateTo (gameObject, iTween.Hash ("z", -39f, "time", 0.3f));
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			gameObject.GetComponent<AudioSource>().enabled = false;
			Pointer.SetActive (false);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDone)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;

		// Child 0's collider, not the tool's own, must overlap the wound, and an inactive wound is
		// ignored.
		if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Wound.GetComponent<BoxCollider>().bounds) && Wound.activeSelf)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			Pointer.SetActive(false);
			// If the wound starts at alpha 1, 73 overlapping frames take it to about 0.197 (1 - 73
			// × 0.011) and grow the bar's child y scale by about 0.949; the next overlapping frame
			// finishes.
			if(Wound.GetComponent<tk2dSprite>().color.a > 0.2f)
			{
				Wound.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,Wound.GetComponent<tk2dSprite>().color.a-0.011f);
				DustBar.transform.GetChild(0).transform.localScale = new Vector3(1f, DustBar.transform.GetChild(0).transform.localScale.y+ 0.013f, 1f);
				gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().color.a+ 0.011f);
			}
			else
			{
				// Turning the particles off and on again re-triggers them even if they were
				// already active.
				StarParticles.SetActive(false);
				StarParticles.SetActive(true);
				DustBar.SetActive(false);
				gameObject.GetComponent<AudioSource>().enabled = false;

				isDone = true;
				Wound.SetActive(false);
				gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
				Picker.SetActive(true);
				iTween.MoveTo (Picker, iTween.Hash("x",0f, "time", 1f,"easetype", iTween.EaseType.linear));
				// iTween calls onComplete on this object once the one-second slide to x = -8 ends.
				iTween.MoveTo (gameObject, iTween.Hash("x",-8f, "time", 1f,"easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
			}
		}
		else
			gameObject.GetComponent<AudioSource>().enabled = false;
	}
	void onComplete()
	{
		Destroy(Pointer);
		Destroy(Wound);
		Destroy(gameObject);
	}
}

/*
 * Lets the player drag a cream tube onto the wound, where it snaps into place, shows its child and
 * plays its sound, then after two seconds hands off to the blanket. After contact, isCollide
 * blocks the press and release handling and isDrag blocks drag moves, so the snapped position is
 * kept.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]

public class DragCreame : MonoBehaviour 
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject Wound;
	public GameObject Blanket;
	public GameObject Pointer;
	public GameObject StarParticles;
	int count = 0;
	int Id = 0;
	bool isDrag = false;
	bool isFading = false;
	bool isCollide = false;
	void OnMouseDown()
	{
		if(!isCollide)
		{
			// Clearing isDrag lets a new drag move the tube; once the wound is reached this branch
			// no longer runs, so the flag stays set.
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			iTween.ScaleTo (gameObject, new Vector3 (1f, 1f, 1f), 0.2f);
			Pointer.SetActive(true);
		}
					
	}
	
	void OnMouseUp()
	{
		if(!isCollide)
		{
			iTween.MoveTo (this.gameObject, new Vector3 (0f, -4.04f, 0f), 0.2f);
			iTween.RotateTo (gameObject, new Vector3 (0f, 0f, 331f), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wound.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			isCollide =true;
			isDrag = true;
			isFading = true;
			gameObject.GetComponent<AudioSource>().enabled = true;
			iTween.RotateTo(gameObject,new Vector3(0f,0f,0f),0.2f);
			// Parks the tube 1 unit to the right of the wound's centre and 1.8 units above it.
			iTween.MoveTo (gameObject, new Vector3 (Wound.transform.position.x + 1f, Wound.transform.position.y + 1.8f, 0), 0.2f);
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			// onComplete runs two seconds after contact through Invoke, separate from the 0.2 s
			// tweens above.
			Invoke("onComplete",2f);
		}
	}
	public void DestroyObect()
	{
		Destroy(gameObject);
	}
	void onComplete()
	{
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		Blanket.SetActive(true);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Destruction waits for the blanket's 1 s move, which lasts longer than the tube's 0.5 s
		// exit.
		iTween.MoveTo (Blanket, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "DestroyObect"));
	
	}	
}

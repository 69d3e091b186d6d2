/*
 * Drill step that visits the children of Holes in order, using count as the index of the current
 * hole. Each press puts the Pointer on that hole and swaps the tool mesh for its first child,
 * whose collider does the hit test. A hit grows the hole over 2 s, and the callback openDrag
 * advances count. Once every hole is done, Rod is shown and moved to y -4, and the tool slides
 * away and destroys its GameObject.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSpinalDrill : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject Pointer,Holes,Rod,ToolParticles;
	/// <summary>
	/// Starts at 0; Holes needs at least one child, as GetChild(count) is read on the first press.
	/// </summary>
	int count;
	bool isCollide, isDrag;
	void OnMouseDown()
	{
		if (!isCollide) 
		{
			// Reset here because openDrag clears only isCollide, so isDrag from the last hit would
			// otherwise block the next drag.
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.transform.position = Holes.transform.GetChild (count).transform.position;
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive (true);
			gameObject.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isCollide) 
		{
			iTween.MoveTo(gameObject, new Vector3(0f,-4.13f, 0f),0.2f);
			gameObject.GetComponent<Animator> ().enabled = true;
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.transform.GetChild(0).gameObject.SetActive (false);
			Pointer.SetActive (false);
		}
	}
		
	void OnMouseDrag()
	{
		if (isDrag)
			return;

		var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
		transform.position = cursorPosition;

		if (gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) 
		{
			Pointer.SetActive (false);
			iTween.ScaleTo (Holes.transform.GetChild (count).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject, "oncomplete", "openDrag"));
			// Parks the tool 1.1 to the right of and 0.39 below the hole while it grows.
			gameObject.transform.position = new Vector3 (Holes.transform.GetChild (count).gameObject.transform.position.x + 1.1f,
				Holes.transform.GetChild (count).gameObject.transform.position.y - 0.39f, 0f);
			isCollide = true;
			isDrag = true;
		}




	}

	public void openDrag()
	{
		count = count + 1;
		// With 3 holes, count becomes 3 after the third hit, which is not below childCount, so the
		// Rod branch runs.
		if (count < Holes.transform.childCount)
		{
			iTween.MoveTo(gameObject, new Vector3(0f,-4.13f, 0f),0.2f);
			gameObject.GetComponent<Animator> ().enabled = true;
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.transform.GetChild(0).gameObject.SetActive (false);
			isCollide = false;	
		} else
		{
			Rod.SetActive (true);
			iTween.MoveTo (gameObject, iTween.Hash ("x",  -8f, "time", 0.5f, "easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject, "oncomplete", "onComplete"));

			iTween.MoveTo (Rod, iTween.Hash ("y",-4f, "time", 0.5f, "easetype", iTween.EaseType.linear));

		}
	}

	void onComplete()
	{
		ToolParticles.SetActive (false);
		ToolParticles.SetActive (true);
		Destroy (gameObject);

	}
}

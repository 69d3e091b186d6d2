/*
 * Drives a drilling step across the children of Holes, indexed by count. Each press moves the
 * pointer onto the current hole and swaps the mesh for child 0. Dragging child 1's collider onto
 * the pointer snaps the drill beside the hole and scales the hole up, and that tween's completion
 * calls openDrag. openDrag advances count, then either returns the drill for the next hole or,
 * after the last, shows the Rod, slides it in and destroys the drill.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]

public class DragLegDrill : MonoBehaviour 
{
	Vector3 screenPoint;
	Vector3 offset;
	
	public GameObject Pointer;
	public GameObject Loading;
	public GameObject Holes;
	public GameObject Rod;
	public GameObject StarParticles;
	/// <summary>
	/// Index of the hole being drilled; it reaches Holes.transform.childCount after the last hole.
	/// </summary>
	int count = 0;
	/// <summary>
	/// Set at contact and cleared in openDrag; while it is set, press and release do nothing, so
	/// the drill stays at the hole.
	/// </summary>
	bool isCollide = false;
	bool isDrag = false;
	void OnMouseDown()
	{
		if(!isCollide)
		{
			// isDrag stays set after a hit until this press, so the drill cannot move while a
			// hole's scale tween runs.
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.transform.position = Holes.transform.GetChild (count).transform.position;
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.transform.GetChild (0).gameObject.SetActive (true);
			gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			Pointer.SetActive (true);
		}
	}
	
	void OnMouseUp()
	{
		if(!isCollide)
		{
			iTween.MoveTo (this.gameObject, new Vector3 (0f, -4.13f, 0f), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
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

		if(gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive (false);
			iTween.ScaleTo(Holes.transform.GetChild (count).gameObject,iTween.Hash("x", 1f,"y", 1f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "openDrag"));
			// Puts the drill 1.25 units to the right of the current hole and 0.15 below it.
			gameObject.transform.position = new Vector3 (Holes.transform.GetChild (count).gameObject.transform.position.x+1.25f, Holes.transform.GetChild (count).gameObject.transform.position.y - 0.15f, 0);
			isCollide = true;
			isDrag = true;
		}
	}
	public void openDrag()
	{
		count = count + 1;
		// With three holes, completions raise count to 1 and 2 and return the drill each time; the
		// third raises it to 3 and finishes.
		if(count<Holes.transform.childCount)
		{
			iTween.MoveTo (gameObject, new Vector3 (0f, -4.13f, 0f), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			isCollide = false;
		}
		else
		{
			StarParticles.SetActive(false);
			StarParticles.SetActive(true);
			Rod.SetActive(true);
			iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			// onComplete starts the Rod's slide to x = 0 and destroys the drill in the same frame.
			onComplete();
		}
		
	}
	public void ShowAd()
	{
		Loading.SetActive(true);
		// Shows Loading and calls onComplete after three seconds.
		Invoke("onComplete",3f);
	}
	void onComplete()
	{
		iTween.MoveTo(Rod,iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		Destroy(gameObject);
	}
}

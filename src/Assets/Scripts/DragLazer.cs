/*
 * Runs a germ-removal step. While the laser is held, child 0 is shown, and each drag frame shrinks
 * every active germ whose collider overlaps child 0's. A germ is switched off once its x scale is
 * no longer above 0.4, and removals are counted. When the last germ goes, the dropper slides in
 * and the laser slides out, then destroys the germs container and itself.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]

public class DragLazer : MonoBehaviour 
{
	Vector3 screenPoint;
	Vector3 offset;
	
	public GameObject germs;
	public GameObject Droper;
	/// <summary>
	/// Children of Gpointers are read with the same index as the children of germs, so both need
	/// their children in matching order.
	/// </summary>
	public GameObject Gpointers;
	public GameObject StarParticles;
	bool isDone = false;
	/// <summary>
	/// Number of germs removed so far, not counting the one that triggers the finish.
	/// </summary>
	int count = 0;
	void OnMouseDown()
	{
		if(isDone)
			return;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Gpointers.SetActive(true);
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			gameObject.GetComponent<AudioSource>().Play();
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			iTween.MoveTo (this.gameObject, new Vector3 (0f, -3.91f, 0f), 0.2f);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			Gpointers.SetActive(false);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
		}
	}
	
	void OnMouseDrag()
	{
		if(isDone)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		for(int i=0;i<germs.transform.childCount;i++)
		{
			// The activeSelf check skips germs already switched off, so each germ reaches the
			// removal branch only once.
			if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(germs.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && germs.transform.GetChild(i).gameObject.activeSelf)
			{
				gameObject.transform.GetChild(1).gameObject.SetActive(true);
				if(germs.transform.GetChild(i).transform.localScale.x > 0.4)
				{ 
					// Shrinks x and y by 0.01 per frame and sets z to 0; from scale 1, it takes
					// about 60 overlapping frames to reach 0.4.
					germs.transform.GetChild(i).transform.localScale = new Vector3(germs.transform.GetChild(i).transform.localScale.x - 0.01f,germs.transform.GetChild(i).transform.localScale.y - 0.01f, 0f);
				}
				else
				{
					germs.transform.GetChild(i).gameObject.SetActive(false);
					// With three germs, the first two removals raise count to 1 and then 2; the
					// third finds count equal to childCount - 1 and finishes.
					if(count == germs.transform.childCount-1)
					{
						StarParticles.SetActive(false);
						StarParticles.SetActive(true);
						Destroy(Gpointers);
						isDone = true;
						Droper.SetActive(true);
						iTween.MoveTo (Droper, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo (this.gameObject, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
					}
					else
					{
						Gpointers.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
						count++;
					}
				}

			}
		}
	}
	void onComplete()
	{
		Destroy(germs);
		Destroy(gameObject);
	}
}

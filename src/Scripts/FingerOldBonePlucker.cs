/*
 * Runs a plucker that removes three old bones one at a time and drops them into the tray. Pressing
 * points Pointer at OldBones child count and slides the tray in. Dragging child 4 onto Pointer
 * hides that old bone and child 0 and shows held-bone child count+1. Dragging child 5 onto the
 * tray while child 0 is hidden shows tray child count, advances count, restores child 0, hides the
 * held bone and moves Pointer to the next old bone. After the third drop, onComplete plays stars,
 * slides the tray and plucker off, slides NextTool in and removes this component.
 */
using UnityEngine;

public class FingerOldBonePlucker : MonoBehaviour {

	Vector3 ScreenPoint;
	Vector3 Offset;
	public GameObject Pointer;
	public GameObject NextTool;
	public GameObject Tray;
	public GameObject OldBones;
	public GameObject StarParticles;
	int count;
	bool IsDone;
	bool isDragging;

	void OnMouseDown()
	{
		if (!IsDone) {
			isDragging = false;
			ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			iTween.MoveTo (Tray, iTween.Hash ("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			// Pointer is repositioned on each press, so it follows count even after a release
			// midway.
			Pointer.transform.position = OldBones.transform.GetChild (count).transform.position;
			iTween.RotateTo (gameObject, iTween.Hash ("z", -90f, "time", 0.1f, "easetype", iTween.EaseType.linear));
			Pointer.SetActive (true);}
	}

	void OnMouseUp()
	{
		if (!IsDone) {
			Pointer.SetActive (false);
			iTween.MoveTo (Tray, iTween.Hash ("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			// An empty plucker (child 0 shown) is laid back at 0 degrees, while one still holding
			// a bone keeps the -90 pose.
			if (gameObject.transform.GetChild (0).gameObject.active) {
				iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
			} else {
				iTween.RotateTo (gameObject, iTween.Hash ("z", -90f, "time", 0.1f, "easetype", iTween.EaseType.linear));
			}
			gameObject.transform.position = new Vector3 (0.18f, -4.34f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;}
	}

	void OnMouseDrag()
	{
		if(isDragging)
			return;
		Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + Offset;
		transform.position = cursorPosition;
		if(gameObject.transform.GetChild(4).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{        
			Pointer.SetActive(false);
			gameObject.transform.GetChild(count+1).gameObject.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);

			OldBones.transform.GetChild(count).gameObject.SetActive(false);
		}
		if(gameObject.transform.GetChild(5).GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds)&& !gameObject.transform.GetChild(0).gameObject.activeSelf)
		{
			Tray.transform.GetChild(count).gameObject.SetActive(true);
			count++;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.transform.GetChild(count).gameObject.SetActive(false);
			// The guard stops Pointer lookups past the third old bone; at 3 the round ends below
			// instead.
			if(count<3)
			{   Pointer.transform.position = OldBones.transform.GetChild(count).transform.position;
				Pointer.SetActive(true);
			}
			if(count==3)
			{        
				Pointer.SetActive(false);
				isDragging=true;
				IsDone=true;
				onComplete();
			}
		}
	}

	public void onComplete()
	{
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		iTween.MoveTo (Tray, iTween.Hash ("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		NextTool.SetActive (true);
		iTween.MoveTo (NextTool, iTween.Hash ("x", 0f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<FingerOldBonePlucker> ());
	}
}

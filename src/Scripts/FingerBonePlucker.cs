/*
 * Runs a plucker that carries three new bones from the tray to marked spots. Dragging its child 4
 * onto the tray while child 0 is shown takes tray child count, shows the held-bone child count+1
 * and moves Pointer to NewBones child count. Dragging child 5 onto Pointer places that bone, shows
 * child 0 again and advances count. The third placement calls onComplete, which hides the clock,
 * plays stars, slides the tray and plucker away, shows Next and the balloons, and removes this
 * component.
 */
using UnityEngine;

public class FingerBonePlucker : MonoBehaviour {

	Vector3 ScreenPoint;
	Vector3 Offset;
	public GameObject Pointer;
	public GameObject OutLine ;
	public GameObject Tray ;
	public GameObject NewBones;
	public GameObject Next;
	public GameObject Baloons;
	public GameObject StarParticles;
	public GameObject Clock;
	int count;
	bool IsDone;
	bool isDragging;

	void OnMouseDown()
	{
		if (!IsDone) {
			isDragging=false;
			OutLine.SetActive(true);
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled=false;
			iTween.MoveTo(Tray,iTween.Hash("x",-1.74f,"time",0.7f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.1f,"easetype",iTween.EaseType.linear));
		}
	}

	void OnMouseUp()
	{
		if (!IsDone) {
			Pointer.SetActive (false);
			iTween.MoveTo (Tray, iTween.Hash ("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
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

		// Child 0 hidden marks the plucker as holding a bone, and the tray test below needs it
		// shown, so picking and placing alternate.
		if(gameObject.transform.GetChild(5).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds)&&!gameObject.transform.GetChild(0).gameObject.activeSelf)
		{
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.transform.GetChild(count+1).gameObject.SetActive(false);
			Pointer.SetActive(false);
			NewBones.transform.GetChild(count).gameObject.SetActive(true);
			count++;
			// count reaches 3 after the third placement, which uses NewBones and Tray children 0
			// to 2 and plucker children 1 to 3.
			if(count==3)
			{        
				Pointer.SetActive(false);
				isDragging=true;
				IsDone=true;
				onComplete();
			}
		}
		if(gameObject.transform.GetChild(4).GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds)&&gameObject.transform.GetChild(0).gameObject.activeSelf)
		{
			Tray.transform.GetChild(count).gameObject.SetActive(false);
			Pointer.transform.position = NewBones.transform.GetChild(count).transform.position;
			Pointer.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild (count + 1).gameObject.SetActive(true);
		}
	}

	public void onComplete()
	{
		Clock.SetActive (false);
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		iTween.MoveTo (Tray, iTween.Hash ("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		Next.SetActive (true);
		Baloons.SetActive (true);
		// Removing the component stops all further mouse handling on this object while it slides
		// off.
		Destroy (gameObject.GetComponent<FingerBonePlucker> ());
	}
}

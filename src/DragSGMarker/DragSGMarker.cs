/*
 * Lets the player drag a marker onto Pointer, after which the marker draws a rectangle by itself.
 * The rectangle is four linear one-second moves, each also scaling one child of MarkerLines to
 * full length, chained by iTween callbacks MoveRight → MoveUp → MoveLeft → onComplete →
 * DestroyMarker. The hit also starts Update fading CottonEffect out. isDrag and isCollide both
 * become true at the hit and are never cleared, so the marker takes input only until then.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSGMarker : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject Pointer;
	public GameObject Machine;
	public GameObject MarkerLines;
	public GameObject CottonEffect;

	bool isDrag;
	bool isCollide;
	bool isFade;

	void OnMouseDown()
	{
		if (isCollide == false)
		{

			screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

			iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1, "time", 0.3f));
			this.gameObject.GetComponent<ScaleTo>().enabled = false;
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.3f));
			// The drop target sits at a fixed spot, (-0.9, 1.6).
			Pointer.transform.position = new Vector3(-0.9f, 1.6f, 0f);
			Pointer.SetActive(true);

		}

	}
	
	void OnMouseUp()
	{
		if (isDrag == false)
		{
			iTween.MoveTo(this.gameObject, new Vector3(0, -4.19f, 0), 0.2f);
			this.gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 30f, "time", 0.3f));



		}
	}
	
	void OnMouseDrag()
	{
		if (isDrag == true)
		{
			return;

		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;

		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isDrag = true;
			isCollide = true;

			isFade = true;
			Pointer.SetActive(false);

			// Snaps to the rectangle's start corner. The path runs (-0.21, 1.13) → y -1.22 → x
			// 1.65 → y 1.13 → back to x -0.21, closing the shape.
			gameObject.transform.position = new Vector3(-0.21f, 1.13f, 0);
			iTween.MoveTo(gameObject, iTween.Hash("y", -1.22, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveRight"));
			// MarkerLines children 0 to 3 are the four edges in drawing order. Each grows along
			// its own axis while the marker moves along it.
			iTween.ScaleTo(MarkerLines.transform.GetChild(0).gameObject, iTween.Hash("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear));


		}



	}

	public void MoveRight()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 1.65f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveUp"));
		iTween.ScaleTo(MarkerLines.transform.GetChild(1).gameObject, iTween.Hash("x", 1f, "time", 1f, "easetype", iTween.EaseType.linear));

	}

	public void MoveUp()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 1.13f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveLeft"));
		iTween.ScaleTo(MarkerLines.transform.GetChild(2).gameObject, iTween.Hash("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear));

	}

	public void MoveLeft()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", -0.21f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
		iTween.ScaleTo(MarkerLines.transform.GetChild(3).gameObject, iTween.Hash("x", 1f, "time", 1f, "easetype", iTween.EaseType.linear));

	}

	public void DestroyMarker()
	{
		Machine.SetActive(true);
		// Brings Machine in to y -3.14 before the marker removes itself.
		iTween.MoveTo(Machine, iTween.Hash("y", -3.14f, "time", 1f, "easetype", iTween.EaseType.linear));
		Destroy(this.gameObject);
	}

	void Update()
	{
		if (isFade == true)
		{

			// The fade is counted in frames: 0.002 per frame, so from alpha 1 it takes 500 frames.
			// It stops once alpha is no longer above 0.
			if (CottonEffect.GetComponent<tk2dSprite>().color.a > 0)
			{
				CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, CottonEffect.GetComponent<tk2dSprite>().color.a - 0.002f);
			}
			else
			{
				isFade = false;
			}

		}
	}

	void onComplete()
	{
				
		// Slides the marker off to x -7, then DestroyMarker runs.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -7f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyMarker"));

	}

}

/*
 * Drags a tool over three wounds in turn, testing overlap with the collider on the tool's child 1.
 * While that child overlaps the wound whose collider is enabled, three things happen on each drag
 * frame: the wound's sprite fades, the bar's inner child grows by 0.01 in Y, and an effect child
 * is shown (child 2, 3 or 4 for wounds 1, 2 and 3). When the bar fills, the wound is hidden, the
 * next wound's collider is enabled, the pointer moves to that wound, and the tool snaps back with
 * dragging locked until the next press. Finishing the third wound hides the tool, shows
 * StarParticles and slides Tube in.
 */
using UnityEngine;

public class LazerScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject WoundPointer;
	public GameObject Tube;
	public GameObject Pbar;
	public GameObject Wound1;
	public GameObject Wound2;
	public GameObject Wound3;

	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool isCollide = false;
	private bool IsDone = false;
	private bool isDragging = false;
	// Use this for initialization
	void Start () {
		// Only Wound1's collider is enabled here, and each later wound is enabled when the earlier
		// one completes. The bar is zeroed only here and on each completion.
		Wound1.GetComponent<BoxCollider> ().enabled = true;
		Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, 0f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		WoundPointer.SetActive (true);
		// Child 1 holds the collider used for the wound tests. It is shown only while the tool is
		// pressed.
		this.gameObject.transform.GetChild (1).gameObject.SetActive (true);
		Pbar.SetActive (true);
		IsDone = false;
		isDragging = false;
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		// Offset keeps the grab point under the cursor during OnMouseDrag.
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

	}

	void OnMouseUp(){
		// A completed stage leaves IsDone true until the next press, so this release skips the
		// reset. In that case the completion branch has already placed the tool.
		if (IsDone == false) {
			WoundPointer.SetActive (false);
			// The bar is hidden but its scale is kept, so progress on the current wound carries
			// over to the next press.
			Pbar.SetActive (false);
			this.gameObject.transform.GetChild (1).gameObject.SetActive (false);
			this.gameObject.transform.GetChild (2).gameObject.SetActive (false);
			this.gameObject.transform.GetChild (3).gameObject.SetActive (false);
			this.gameObject.transform.GetChild (4).gameObject.SetActive (false);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			this.gameObject.transform.position = new Vector3 (3.58f,  -6.592f, 0f);

		}
	}
	void OnMouseDrag()
	{
		if(isDragging)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + Offset;
		transform.position = curPosition;
		// When the tool is not over Wound1, the else branch hides effect child 2, so the effect
		// shows only during contact.
		if (this.gameObject.transform.GetChild (1).GetComponent<BoxCollider> ().bounds.Intersects (Wound1.GetComponent<BoxCollider> ().bounds) && Wound1.GetComponent<BoxCollider> ().enabled == true) {
			WoundPointer.SetActive (false);
			this.gameObject.transform.GetChild (2).gameObject.SetActive (true);
			Wound1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Wound1.GetComponent<tk2dSprite> ().color.a - 0.01f);
			Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1f);
			// The bar starts at 0 and gains 0.01 per overlapping frame. The test adds one more
			// 0.01, so FloorToInt first returns 1 near y 0.99, after about 99 frames of contact.
			if (Mathf.FloorToInt (Pbar.transform.GetChild(0).transform.localScale.y+0.01f) == 1) {
				WoundPointer.transform.position = new Vector3 (Wound2.transform.position.x, Wound2.transform.position.y, Wound2.transform.position.z);
				Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, 0 ,1f);
				Pbar.SetActive (false);
				Wound1.GetComponent<BoxCollider> ().enabled = false;
				Wound1.SetActive(false);
				Wound2.GetComponent<BoxCollider> ().enabled = true;
				iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				this.gameObject.transform.position = new Vector3 (3.58f,  -6.592f, 0f);
				this.gameObject.transform.GetChild (1).gameObject.SetActive (false);
				this.gameObject.transform.GetChild (2).gameObject.SetActive (false);
				IsDone = true;
				isDragging = true;
			}
		} else {
			this.gameObject.transform.GetChild (2).gameObject.SetActive (false);


		}


		// These are the same steps for Wound2, using effect child 3. On completion the pointer
		// moves to Wound3 and Wound3's collider is enabled.
		if (this.gameObject.transform.GetChild (1).gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Wound2.GetComponent<BoxCollider> ().bounds) && Wound2.GetComponent<BoxCollider> ().enabled == true) {
			WoundPointer.SetActive (false);
			Wound2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Wound2.GetComponent<tk2dSprite> ().color.a - 0.01f);
			Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1f);
			this.gameObject.transform.GetChild (3).gameObject.SetActive (true);
			if (Mathf.FloorToInt (Pbar.transform.GetChild(0).transform.localScale.y+0.01f) == 1) {
				WoundPointer.transform.position = new Vector3 (Wound3.transform.position.x, Wound3.transform.position.y, Wound3.transform.position.z);
				Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, 0 ,1f);
				Pbar.SetActive (false);
				Wound2.GetComponent<BoxCollider> ().enabled = false;
				Wound2.SetActive(false);
				Wound3.GetComponent<BoxCollider> ().enabled = true;
				iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				this.gameObject.transform.position = new Vector3 (3.58f,  -6.592f, 0f);
				this.gameObject.transform.GetChild (1).gameObject.SetActive (false);
				this.gameObject.transform.GetChild (3).gameObject.SetActive (false);
				IsDone = true;
				isDragging = true;
			}
		} else {
			this.gameObject.transform.GetChild (3).gameObject.SetActive (false);
		}


		// These are the same steps for Wound3, using effect child 4.
		if (this.gameObject.transform.GetChild (1).gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Wound3.GetComponent<BoxCollider> ().bounds) && Wound3.GetComponent<BoxCollider> ().enabled == true) {
			WoundPointer.SetActive (false);
			Wound3.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Wound3.GetComponent<tk2dSprite> ().color.a - 0.01f);
			Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1f);
			this.gameObject.transform.GetChild (4).gameObject.SetActive (true);
			// No further wound collider is enabled at this point. The pointer is parked at a fixed
			// spot, the tool is deactivated, and Tube slides to x 2.1712 over 0.7 s.
			if (Mathf.FloorToInt (Pbar.transform.GetChild(0).transform.localScale.y+0.01f) == 1) {
				WoundPointer.transform.position = new Vector3 (0.52f,-1.21f, 0f);
				this.gameObject.SetActive (false);
				Pbar.SetActive (false);
				StarParticles.SetActive (true);
				this.gameObject.SetActive (false);
				Wound3.GetComponent<BoxCollider> ().enabled = false;
				this.gameObject.transform.GetChild (4).gameObject.SetActive (false);
				Wound3.SetActive(false);
				IsDone = true;
				isDragging = true;
				Tube.SetActive (true);
				iTween.MoveTo (Tube, iTween.Hash ("x", 2.1712f, "time", 0.7f, "easetype", iTween.EaseType.linear));

			}
		} else {
			this.gameObject.transform.GetChild (4).gameObject.SetActive (false);
		}
	}

}

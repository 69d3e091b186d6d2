/*
 * Drives a draggable tool. A press enlarges the tool and shows the pointer and progress bar, and a
 * drag keeps the tool under the cursor. On every drag frame in which the tool's collider overlaps
 * D8Effect's enabled collider, the D8Effect sprite fades and the bar's inner child grows by 0.01
 * in Y. When that bar fills, the tool, the bar and D8Effect are hidden, and the Injection object
 * is shown and slid in. On release the tool is snapped back to its rest position.
 */
using UnityEngine;

public class IceCubeScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject IcePointer;
	public GameObject Injection;
	public GameObject Pbar;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	public GameObject D8Effect;

	private bool IsDone = false;
	private bool isDragging = false;
	// Use this for initialization
	void Start () {
		D8Effect.GetComponent<BoxCollider> ().enabled = true;

		Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, 0, 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		IcePointer.SetActive (true);
		Pbar.SetActive (true);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		 
		ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		// Offset is the gap between the object and the cursor's world point at the moment of the
		// press. OnMouseDrag adds it back so the grab point stays under the cursor.
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
		 
		// The ScaleTo component stays off while the tool is held, and OnMouseUp turns it back on.
		this.gameObject.GetComponent<ScaleTo> ().enabled = false;
	}

	void OnMouseUp(){
		this.gameObject.GetComponent<AudioSource> ().enabled = false;
		if(IsDone==false){
			IcePointer.SetActive (false);
			this.gameObject.transform.position = new Vector3 (2.45f, -3.26f);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.2f, "easetype", iTween.EaseType.linear));

		}
		if (IsDone == true) {
			this.gameObject.transform.position = new Vector3 (2.45f, -3.26f);
		}
		this.gameObject.GetComponent<ScaleTo> ().enabled = true;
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

		if (this.gameObject.GetComponent<BoxCollider> ().bounds.Intersects (D8Effect.GetComponent<BoxCollider> ().bounds) && D8Effect.GetComponent<BoxCollider> ().enabled == true) {
			this.gameObject.GetComponent<AudioSource> ().enabled = true;
			IcePointer.SetActive (false);
			D8Effect.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, D8Effect.GetComponent<tk2dSprite> ().color.a - 0.01f);
			Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1f);

			// The bar starts at Y 0 from Start and gains 0.01 per overlapping frame. The test adds
			// one more 0.01, so FloorToInt first gives 1 near y 0.99, after about 99 frames of
			// contact.
			if (Mathf.FloorToInt (Pbar.transform.GetChild(0).transform.localScale.y+0.01f) == 1) {
				this.gameObject.SetActive (false);
				Pbar.SetActive (false);
				Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, 0 ,1f);
				D8Effect.SetActive (false);
				Injection.SetActive (true);
				iTween.MoveTo (Injection, iTween.Hash ("x", 2.36f, "y", -3.26f, "time", 0.7f, "easetype", iTween.EaseType.linear));

				StarParticles.SetActive (true);
			}
		}

	}

}

/*
 * Runs a drag-and-drop step in which the object is placed five times, once per child of BanApply.
 * A press shows Pointer over the current BanApply child. Dragging until this object's collider
 * meets Pointer's snaps it there, tweens it to the matching FinalPosition child and grows that
 * BanApply child. The completion of that growth calls openDrag, which advances count or, after the
 * last placement, finishes the step. Releasing without a hit returns the object to its rest spot.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragEBandage : MonoBehaviour
{
		private Vector3 screenPoint;
		private Vector3 offset;
		public GameObject Pointer;
		public GameObject BanApply;
		/// <summary>
		/// Index of the current placement, used to pick BanApply and FinalPosition children, so
		/// both need at least five children (indices 0 to 4).
		/// </summary>
		int count;
		/// <summary>
		/// isDrag stops drag movement after a hit until the next press clears it; isColide blocks
		/// new presses while the placement tween runs.
		/// </summary>
		bool isDrag,isColide;
		public GameObject Baloons;
		public GameObject FinalPosition;
		public GameObject NextButton;
		public GameObject StarParticle;
		public GameObject Clock;
		void OnMouseDown ()
		{
				if (!isColide) {
				
						isDrag = false;
						Debug.Log (count);
						screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
						// The offset from the cursor's world point to the object keeps the grab
						// point under the cursor in OnMouseDrag.
						offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
						// The object takes the current BanApply child's rotation at once, so it is
						// already aligned when it snaps to Pointer.
						gameObject.transform.localRotation = BanApply.transform.GetChild (count).transform.localRotation;
			
						iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.3f, "y", 1.3f, "time", 0.2f, "easetype", iTween.EaseType.linear));
						Pointer.transform.position = BanApply.transform.GetChild (count).transform.position;
						Pointer.SetActive (true);
						gameObject.GetComponent<ScaleTo> ().enabled = false;
				}
		}
		void OnMouseUp ()
		{
				// Skipped after a hit, so the release doesn't pull the object back while it tweens
				// to FinalPosition.
				if (!isDrag) {
						gameObject.transform.localScale = new Vector3 (1, 1, 1);
						iTween.RotateTo (gameObject, iTween.Hash ("z", 90f, "time", 0.2f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo (gameObject, new Vector3 (0, -4.09f, 0), 0.2f);
						Pointer.SetActive (false);
						gameObject.GetComponent<ScaleTo> ().enabled = true;
						
				}
		}
		void OnMouseDrag ()
		{
				if (isDrag == true) {
						return;
				}
		
				Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
				transform.position = curPosition;
				if ((gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))) {
						isDrag = true;
						isColide = true;
						Pointer.SetActive (false);
						gameObject.transform.position = Pointer.transform.position;
						iTween.MoveTo (gameObject, iTween.Hash ("x", FinalPosition.transform.GetChild (count).transform.position.x, "y", FinalPosition.transform.GetChild (count).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
						// Only the y scale is animated, to 1; this tween's completion, not the
						// move's, calls openDrag.
						iTween.ScaleTo (BanApply.transform.GetChild (count).gameObject, iTween.Hash ("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openDrag"));
					
				}
		}
		public void openDrag ()
		{
				// With count starting at 0, completions at count 0 to 3 advance it, so the fifth
				// completion (count 4) ends the step.
				if (count < 4) {
						isColide = false;
						gameObject.transform.localScale = new Vector3 (1, 1, 1);
						iTween.RotateTo (gameObject, iTween.Hash ("z", 90f, "time", 0.2f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo (gameObject, new Vector3 (0, -4.09f, 0), 0.2f);
						Pointer.SetActive (false);
						gameObject.GetComponent<ScaleTo> ().enabled = true;
						count = count + 1;				
				} else {
			onComplete();
		}
		}
    void onComplete()
    {
		Clock.SetActive (false);
	Baloons.SetActive(true);
	StarParticle.SetActive (false);
	// Deactivating and then activating StarParticle makes it activate afresh even if it was
	// already on.
	StarParticle.SetActive (true);
		iTween.MoveTo(NextButton,iTween.Hash("x",2.52f,"time",1f,"easetype",iTween.EaseType.linear));	
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
		// Removing this component ends all mouse handling, while the tweens already started still
		// run.
		Destroy (gameObject.GetComponent<DragEBandage> ());
	}
}

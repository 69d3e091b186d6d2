/*
 * Handles a drag step in which the object draws MarkerLine. A press shows Pointer at MarkerLine.
 * Dragging until MarkerCollider's bounds meet Pointer's locks the object and plays a 1.5 s stroke
 * while MarkerLine scales up. That scale's completion restarts StarParticle, sends the object off
 * screen and slides Scalpel in, and Scalpel's arrival calls DestroyObect to remove this object.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragMarker : MonoBehaviour
{
		private Vector3 screenPoint;
		private Vector3 offset;
		public GameObject MarkerCollider;
		public GameObject Pointer;
		public GameObject MarkerLine;
		public GameObject Scalpel;
		public GameObject StarParticle;
		/// <summary>
		/// isCollide blocks new presses once a stroke starts; IsDrag stops drag movement and keeps
		/// a release from resetting the object.
		/// </summary>
		bool isCollide,IsDrag;
		int count;
	
		void OnMouseDown ()
		{
				if (!isCollide) {
						IsDrag = false;
						screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
						offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
						gameObject.GetComponent<ScaleTo> ().enabled = false;
						Pointer.transform.position = MarkerLine.transform.position;
						iTween.RotateTo (gameObject, new Vector3 (0, 0, 0), 0.2f);
						iTween.ScaleTo (gameObject, new Vector3 (1, 1, 1), 0.2f);
						Pointer.SetActive (true);
				}
		}
		void OnMouseUp ()
		{
				if (!IsDrag) {
						iTween.RotateTo (gameObject, new Vector3 (0, 0, -32), 0.2f);
						gameObject.GetComponent<ScaleTo> ().enabled = true;
						iTween.MoveTo (gameObject, new Vector3 (0, -4.08f, 0), 0.2f);
						Pointer.SetActive (false);
			
				}
		}
		void OnMouseDrag ()
		{
				if (IsDrag == true) {
						return;
				}
		
		
				Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
				transform.position = curPosition;
				// The hit test uses MarkerCollider's collider rather than this object's own, so
				// only that area has to reach Pointer.
				if ((MarkerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))) {
						IsDrag = true;
						isCollide = true;
						Pointer.SetActive (false);
						gameObject.transform.position = new Vector3 (Pointer.transform.position.x + 1, Pointer.transform.position.y + 0.67f, 0);
						// Starting 1 right of Pointer and ending at Pointer.x + 3.5, the object
						// travels 2.5 units in step with MarkerLine's 1.5 s scale.
						iTween.MoveTo (gameObject, iTween.Hash ("x", Pointer.transform.position.x + 3.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(MarkerLine,iTween.Hash("x",1f,"y",1f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
				}
		}
		public void OpenDrag ()
		{
				// Tilts the object, sends it off to x -8 and clears isCollide; IsDrag is left as
				// it is.
				iTween.RotateTo (gameObject, new Vector3 (0, 0, 47.212f), 0.2f);
				gameObject.GetComponent<ScaleTo> ().enabled = true;
				iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				Pointer.SetActive (false);
				isCollide = false;
		}
		public void DestroyObect ()
		{
				Destroy (gameObject);	
		}
		void onComplete ()
		{
				StarParticle.SetActive (false);
				StarParticle.SetActive (true);
				iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));
				// The callback targets this object, so it is destroyed only once Scalpel has
				// arrived.
				iTween.MoveTo (Scalpel, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));	
		}	
}

/*
 * Turns an object into a draggable needle, with the same press, drag and release handling as the
 * scalpel script. On a hit against an active collision object, dragging locks and the stitch count
 * rises, capped at 6. The needle tweens away, and the matching stitch in the scene's Stiches array
 * starts fading. When the tween ends, Needle_Reposition resets the needle, hides the previous
 * stitch, shows the next stitch hint and unlocks dragging one second later. On the sixth stitch,
 * MoveNeedleOut sends the needle away, shows the bandage and advances the scene's tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]

public class NeedleStiching : MonoBehaviour
{
		public KneeSkinJoiningScene SkinJoiningScene_Objects ;


		private Vector3 screenPoint;
		private Vector3 offset;
		public GameObject collidingObject;
		public GameObject targetObject;
		public string targetFunction;
		public string targetFunctionOnClick;
		public AudioClip Pressing;
		public float XPos_moveOnActive ;
		public float rotationDegree_OnClick ;
		public float delayTime ;
		public float time;
		public bool isDragging;
		public bool rotateFlag ;
		public bool sizeFlag;
		public bool changeToolFlag;
		public GameObject[] collisionObjects ;

		Vector3 startPosition ;
		Quaternion startRotation;
		/// <summary>
		/// Starts at 0, so the first hit raises it to 1 and works on Stiches[1]. This counter is
		/// separate from the scene's stich_Number.
		/// </summary>
		int stichNumber = 0;

		void Start ()
	{
				if (gameObject.GetComponent<AudioSource> () == null) {
						gameObject.AddComponent<AudioSource> ();
				}
				gameObject.GetComponent<AudioSource> ().playOnAwake = false;
				gameObject.GetComponent<AudioSource> ().clip = Pressing;
				startRotation = gameObject.transform.localRotation;
				
				iTween.MoveTo (gameObject, iTween.Hash ("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
				
		}

		void OnMouseDown ()
		{

				gameObject.GetComponent<AudioSource> ().Play ();
				
				startPosition = gameObject.transform.position;
				
				if (targetFunctionOnClick != string.Empty) {
						targetObject.SendMessage (targetFunctionOnClick);
				}
				
				screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		
				iTween.Pause (gameObject, "ScaleTo");
				if (changeToolFlag) {
						gameObject.GetComponent<MeshRenderer> ().enabled = false;
						gameObject.transform.GetChild (0).gameObject.SetActive (true);
				} else
						gameObject.transform.localScale = new Vector3 (1.2f, 1.2f);
		
					if (rotateFlag == true) {
						iTween.RotateTo (gameObject, iTween.Hash ("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
						}
				



		}

		void OnMouseUp ()
		{
				if (isDragging == true)
						return;

				iTween.Resume (gameObject, "ScaleTo");
				gameObject.transform.position = startPosition;
				gameObject.transform.localScale = new Vector3 (1f, 1f);
				gameObject.transform.localRotation = startRotation;

			
		}

		void OnMouseDrag ()
		{
				if (isDragging == true)
						return;


				Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);	
				Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

				transform.position = curPosition;

		
				
				for (int i=0; i<=collisionObjects.Length-1; i++) {

					if (collidingObject != null && collisionObjects [i].activeSelf == true && collisionObjects [i].GetComponent<BoxCollider> () != null  && collisionObjects [i].GetComponent<BoxCollider>().enabled==true) {
					
								if (collidingObject.GetComponent<BoxCollider> ().bounds.Intersects (collisionObjects [i].GetComponent<BoxCollider> ().bounds)) {
										// Locking right away stops later drag frames and OnMouseUp
										// from acting until EnableDrag clears the lock.
										isDragging = true;

										if(stichNumber<6)
										stichNumber = stichNumber+1;

										SkinJoiningScene_Objects.woundStichingAni.GetComponent<AudioSource> ().Play ();
										SkinJoiningScene_Objects.Stiches [stichNumber].transform.GetChild (0).gameObject.SetActive (false);
										// The needle snaps to the hit object's world position,
										// written into localPosition.
										gameObject.transform.localPosition = new Vector3 (collisionObjects [i].transform.position.x, collisionObjects [i].transform.position.y, collisionObjects [i].transform.position.z);
										// The tween offset is (-1.49, -0.52) over 0.8 s, and
										// Needle_Reposition runs on this object when it ends.
										iTween.MoveTo (gameObject, iTween.Hash ("x", gameObject.transform.position.x - 1.49f, "y", gameObject.transform.position.y - 0.52f, "time", 0.8f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Needle_Reposition"));
										gameObject.GetComponent<Animator>().enabled = true;
										gameObject.GetComponent<Animator>().Play("rotate360");
										SkinJoiningScene_Objects.Stiches [stichNumber].GetComponent<FadeOut> ().enabled = true;
										if (stichNumber >= 6)
												StartCoroutine (MoveNeedleOut ());
										// The break handles at most one hit per drag frame.
										break;
								}
						}
				}
		}

		public void CallTargetFunction ()
		{
				gameObject.transform.localScale = new Vector3 (1f, 1f);
				targetObject.SendMessage (targetFunction);
		}

		public void Needle_Reposition ()
		{
 				Debug.Log ("colliding" + stichNumber);
				gameObject.GetComponent<Animator>().enabled = false;
				gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, 90f);
				gameObject.transform.localPosition = new Vector3 (-1f, -3.94f, 0);
				// Example: at 1, Stiches[0] is hidden, the hint of Stiches[2] is shown and
				// dragging unlocks after one second. At 6, Stiches[5] is hidden and dragging stays
				// locked for MoveNeedleOut.
				if(stichNumber<7)
				SkinJoiningScene_Objects.Stiches [stichNumber - 1].SetActive (false);
		if(stichNumber<6)
				SkinJoiningScene_Objects.Stiches [stichNumber + 1].transform.GetChild (0).gameObject.SetActive (true);
		if(stichNumber<6)
				Invoke ("EnableDrag", 1);
				

		}

       public void EnableDrag()
        {
            isDragging = false;
        }

		IEnumerator MoveNeedleOut ()
		{
				// After two seconds the needle stays locked and moves by moveTo. 1.1 s later the
				// bandage appears and the scene shows its next tool.
				yield return new WaitForSeconds (2f);
				isDragging = true;
				GetComponent<moveTo> ().enabled = true;
				yield return new WaitForSeconds (1.1f);
				SkinJoiningScene_Objects.bandage.SetActive (true);
				SkinJoiningScene_Objects.callShowNextTool ();
		
		}


}

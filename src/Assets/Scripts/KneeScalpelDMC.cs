/*
 * Turns an object into a draggable scalpel. It slides in on Start, and pressing it plays a sound,
 * can send a message, and then enlarges it or swaps it for its first child. While dragged it
 * follows the mouse and tests collidingObject's box bounds against each active collision object.
 * Each hit marks one cut segment and counts toward four cuts, and after the fourth the scalpel
 * leaves and skinCutting_Objects moves to the next tool. On release the scalpel snaps back to
 * where it was pressed, unless isDragging has locked it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// When the script is added in the editor, Unity adds these components if they are missing.
/// </summary>
[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]



public class KneeScalpelDMC : MonoBehaviour
{
	public KneeSkinCuttingScene skinCutting_Objects;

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
	Vector3 startPosition ;
	Quaternion startRotation ;
	int scalpelCuts=0; 

	public GameObject[] collisionObjects ;



	void Start ()
	{
				if (gameObject.GetComponent<AudioSource> () == null) {
						gameObject.AddComponent<AudioSource> ();
				}
				gameObject.GetComponent<AudioSource> ().playOnAwake = false;
				gameObject.GetComponent<AudioSource> ().clip = Pressing;
				startRotation = gameObject.transform.localRotation ;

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
				// The offset keeps the grab point under the cursor, so the scalpel does not jump
				// to center on the mouse.
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));

				// Scale tweens on this object are paused while it is held and resumed in
				// OnMouseUp.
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
				// isDragging works as a lock here. Once it is set, releasing the mouse no longer
				// restores position, scale or rotation.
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

					// A segment only counts if it is active and has an enabled BoxCollider.
					// Disabling the collider on a hit means each segment counts once.
					if (collidingObject != null && collisionObjects [i].activeSelf == true && collisionObjects [i].GetComponent<BoxCollider> () != null && collisionObjects [i].GetComponent<BoxCollider>().enabled==true) {
								
						if (collidingObject.GetComponent<BoxCollider> ().bounds.Intersects (collisionObjects [i].GetComponent<BoxCollider> ().bounds)) {
										

										skinCutting_Objects.scalpelPointers.GetComponent<AudioSource>().Play ();
										collisionObjects [i].GetComponent<BoxCollider> ().enabled = false;
										// Showing the segment's mesh draws the cut on that
										// segment.
										collisionObjects [i].GetComponent<MeshRenderer> ().enabled = true;
										scalpelCuts++;
											
										if(scalpelCuts >= 4)
										{
											StartCoroutine (MoveScalpelOut ());
										}
					
											// A delayTime of 0 skips the target call. Any other
											// value calls CallTargetFunction after that many
											// seconds.
											if (delayTime == 0) {
											} else
													Invoke ("CallTargetFunction", delayTime);
							}
						}
				}
		}

		public void CallTargetFunction ()
		{
				gameObject.transform.localScale = new Vector3 (1f, 1f);
				targetObject.SendMessage (targetFunction);
		}

		IEnumerator MoveScalpelOut ()
		{ 
				// After one second the scalpel is locked and sent off screen by moveTo. The marker
				// line and pointers are hidden, and 1.1 s later the next tool is shown.
				yield return new WaitForSeconds (1f);
				isDragging = true;
				GetComponent<moveTo> ().MoveOutOfScreen = true;
				GetComponent<moveTo> ().enabled = true;
				skinCutting_Objects.markerLine.SetActive (false);
				skinCutting_Objects.scalpelPointers.SetActive (false);
				skinCutting_Objects.cutComplete.SetActive (true);
				yield return new WaitForSeconds (1.1f);
				skinCutting_Objects.callShowNextTool ();
		}

}

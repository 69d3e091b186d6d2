/*
 * Drives a draggable drill. Unlike the other tools it does not pause or resume a ScaleTo tween. On
 * a hit against an active, enabled box in collisionObjects it locks and snaps to the matching
 * hole. It starts a drilling sound on gpTools[4] and enables its own moveTo, hides the target and
 * starts the hole's FadeOut. CallTargetFunction, invoked 3 s later, stops the sound, turns moveTo
 * off and restores the drill. After two holes MoveDrillOut reuses moveTo with MoveOutOfScreen to
 * leave the scene and then shows the next tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof (AudioSource))]
public class DrillDAC : MonoBehaviour
{
	public KneeHeartCleaning HeartCleaning_Objects;

	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	public GameObject collidingObject;
	public GameObject targetObject;
	public string targetFunction;
	public string targetFunctionOnClick;
	public AudioClip Pressing;
	public float XPos_moveOnActive ; 
	public float rotationDegree_OnClick;  
	public float delayTime;
	public float time;
	public bool isDragging;
	public bool rotateFlag, sizeFlag,changeToolFlag;
	Vector3 startPosition;
	int holesDrilled;
	public GameObject[] collisionObjects;
	public GameObject[] Holes;
	// Use this for initialization
	void Start ()
	{
		
		if(gameObject.GetComponent<AudioSource>()==null)
		{	
			gameObject.AddComponent<AudioSource>();
		}
		
		gameObject.GetComponent<AudioSource>().playOnAwake=false; 
		gameObject.GetComponent<AudioSource>().clip = Pressing; 
		// Stored once at start; each release and reset rotates the drill back to this value.
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y,"time", 1f,"easeType", iTween.EaseType.linear));

	}
	
	void OnMouseDown()
	{
		gameObject.GetComponent<AudioSource>().Play();
		
		// The drill returns here after a miss or a finished hole.
		startPosition = gameObject.transform.position;
		if(targetFunctionOnClick!=string.Empty)
			targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Adding this offset in OnMouseDrag keeps the drill's grab point fixed under the pointer.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		if(changeToolFlag)
		{
			gameObject.GetComponent<MeshRenderer>().enabled=false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
			gameObject.transform.localScale = new Vector3(1.2f,1.2f);
		if(rotateFlag)
			iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x,"y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
		
	}
	
	void OnMouseUp()
	{
		// Ignored while a hole is being drilled; CallTargetFunction handles the return instead.
		if(isDragging)
			return;
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3(1, 1);
		gameObject.transform.localRotation = startRotation;
	}
	
	void OnMouseDrag()
	{
		if(isDragging)
			return;
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		// collisionObjects and Holes are parallel arrays: a hit on index i uses Holes[i], so Holes
		// needs at least as many entries as collisionObjects.
		for(int i=0;i<=collisionObjects.Length-1;i++){

			if (collidingObject != null)
			if (collisionObjects[i].activeSelf)
							if (collisionObjects[i].GetComponent<BoxCollider> () != null)
									if (collisionObjects[i].GetComponent<BoxCollider> ().enabled) {
											if (collidingObject.GetComponent<BoxCollider> ().bounds.Intersects (collisionObjects[i].GetComponent<BoxCollider> ().bounds) == true) {
															Debug.Log ("colliding" + i);
															isDragging = true;
															// The drilling sound plays on the shared gpTools[4]
															// object and keeps going until CallTargetFunction
															// stops it 3 s later.
															HeartCleaning_Objects.gpTools [4].GetComponent<AudioSource> ().Play ();
															gameObject.GetComponent<BoxCollider> ().enabled = false;
															gameObject.transform.localPosition = new Vector3 (Holes [i].transform.position.x, Holes [i].transform.position.y, Holes [i].transform.position.z);
															// moveTo is enabled here while the drill sits on the
															// hole, and CallTargetFunction turns it off again.
															// The lock is already set, so dragging cannot fight
															// it.
															gameObject.GetComponent<moveTo> ().enabled = true;
															// Only the target is deactivated, not its collider,
															// but the activeSelf check alone keeps the hole from
															// counting twice.
															collisionObjects [i].SetActive (false);	
															Holes [i].GetComponent<FadeOut> ().enabled = true;
															holesDrilled++;
													// Trace of the second hole at t=0: MoveDrillOut
													// disables moveTo at 1 s, the reset runs at 3 s, the
													// drill locks and leaves at 4 s, and the next tool
													// appears at 5.1 s.
													Invoke ("CallTargetFunction", 3f);
													if (holesDrilled >= 2)
															StartCoroutine (MoveDrillOut ());
													// Stops after the first hit, so each drag frame
													// drills at most one hole.
													break;
											}
								}
			}
	}
	/// <summary>
	/// Stops the shared drilling sound, disables moveTo before restoring the pose so it cannot move
	/// the drill afterwards, and re-enables the collider for the next hole.
	/// </summary>
	public void CallTargetFunction()
	{	
		HeartCleaning_Objects.gpTools[4].GetComponent<AudioSource>().Stop();
		isDragging = false;
		gameObject.GetComponent<moveTo>().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled = true;
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3(1, 1);
		gameObject.transform.localRotation = startRotation;
	}
	
	/// <summary>
	/// The first wait turns moveTo off early for the final hole. The second wait ends after the 3 s
	/// reset, so the later lock and off-screen move are not undone by CallTargetFunction.
	/// </summary>
	IEnumerator MoveDrillOut()
	{
		yield return new WaitForSeconds(1f);
		gameObject.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(3f);
		isDragging = true;
		gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
		gameObject.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.1f);
		HeartCleaning_Objects.callShowNextTool();
	}
}

/*
 * Drives a draggable towel with the same press and drag handling as the other tools, but with its
 * own overlap check. Once its own box overlaps collisionObject it sets isCollided, resets its
 * scale to 1 and sends targetFunction to targetObject. This repeats on every drag frame while the
 * overlap lasts. It never sets isDragging itself, and after a collision a release no longer snaps
 * it back. CallTargetFunction sends the same message again for whoever calls it.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof (AudioSource))]
public class TowelDAC : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	public GameObject collidingObject;
	public GameObject collisionObject;
	public GameObject targetObject;
	public string targetFunction;
	public string targetFunctionOnClick;
	public AudioClip Pressing;
	public float XPos_moveOnActive ; 
	public float rotationDegree_OnClick;  
	public float delayTime;
	public float time;
	Vector3 startPosition;
	public bool isDragging;
	public bool isCollided;
	public bool rotateFlag, sizeFlag,changeToolFlag;
	// Use this for initialization
	void Start ()
	{	
		if(gameObject.GetComponent<AudioSource>()==null)
		{	
			gameObject.AddComponent<AudioSource>();
		}
		
		gameObject.GetComponent<AudioSource>().playOnAwake=false; 
		gameObject.GetComponent<AudioSource>().clip = Pressing; 
		// This rotation is what a release without a collision restores.
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y,"time", 1f,"easeType", iTween.EaseType.linear));
	}
	
	void OnMouseDown()
	{

		gameObject.GetComponent<AudioSource>().Play();
		// The press sound and startPosition are recorded even when the towel is locked, because
		// they come before the isDragging check.
		startPosition = gameObject.transform.position;

		if(isDragging)
			return;
		if(targetFunctionOnClick!=string.Empty)
			targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Keeps the grab point under the pointer while the towel follows it.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		iTween.Pause(gameObject, "ScaleTo");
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
		if(isDragging)
			return;
		// isCollided is never cleared in this component, so after the first overlap every release
		// leaves the towel where it was dropped.
		if(isCollided==false){
			iTween.Resume(gameObject, "ScaleTo");
			gameObject.transform.position = startPosition;
			gameObject.transform.localScale = new Vector3(1, 1);
			gameObject.transform.localRotation = startRotation;
		}
	}
	
	void OnMouseDrag()
	{
		if(isDragging)
			return;
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		// The overlap test runs only while collidingObject is null, and it uses the towel's own
		// box rather than collidingObject's.
		if(collidingObject == null){
			if(collisionObject.activeSelf)
			if(collisionObject.GetComponent<BoxCollider>()!=null)
			if(collisionObject.GetComponent<BoxCollider>().enabled){
				// Nothing stops a repeat, so targetFunction is sent on each drag frame as long as
				// the boxes still overlap.
				if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObject.GetComponent<BoxCollider>().bounds) == true)
				{
					isCollided=true;
					Debug.Log("colliding");
					gameObject.transform.localScale = new Vector3(1, 1);
					targetObject.SendMessage (targetFunction); 
				}
			}
		}
	}
	/// <summary>
	/// Resets the scale to 1 and sends targetFunction to targetObject, the same message the overlap
	/// check sends.
	/// </summary>
	public void CallTargetFunction()
	{	
		gameObject.transform.localScale = new Vector3(1, 1);
		targetObject.SendMessage (targetFunction);
	}	
}

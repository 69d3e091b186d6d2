/*
 * Drives a draggable screwdriver that tightens screws. Start slides it horizontally into view.
 * Pressing plays its sound, remembers where it was pressed, and enlarges or swaps its visual.
 * Dragging moves it with the pointer and tests collidingObject's box against each usable screw in
 * collisionObjects; on the first overlap it snaps onto that screw, disables and hides it, and
 * counts it. CallTargetFunction puts the tool back 3.5 s later. After two screws the tool flies
 * off-screen and the next button and balloons appear. isDragging blocks dragging and release
 * handling while a screw is being driven.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class ScrewDriverDAC : MonoBehaviour {
	
	public KneeHeartCleaning HeartCleaning_Objects;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	
	public GameObject collidingObject;
	public GameObject targetObject;
	public GameObject Clock;
	public string targetFunction;
	public string targetFunctionOnClick;
	public AudioClip Pressing;
	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
    public float time;
	public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;
	private Vector3 startPosition;
	/// <summary>
	/// Counts screws driven by this tool; CallTargetFunction starts the exit once it reaches 2.
	/// </summary>
	private int screwsTightened=0;
	
	public GameObject[] collisionObjects;
	
	// Use this for initialization
	void Start () 
	{
		if(gameObject.GetComponent<AudioSource>()==null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		gameObject.GetComponent<AudioSource>().playOnAwake = false;			
		gameObject.GetComponent<AudioSource>().clip = Pressing;
		startRotation = gameObject.transform.localRotation;
		// Only x changes; y is passed as the current y, so the tool slides sideways over 1 s.
		iTween.MoveTo(gameObject,iTween.Hash("x",XPos_moveOnActive,"y",gameObject.transform.position.y,"time",1.0f,"easeType", iTween.EaseType.linear));
	}	
	
	void OnMouseDown()
	{
        
		gameObject.GetComponent<AudioSource>().Play ();
		startPosition = gameObject.transform.position;
		if (targetFunctionOnClick != string.Empty) 
        {
			// SendMessage calls the method by name, so the inspector decides what runs on
			// targetObject when the tool is pressed.
			targetObject.SendMessage(targetFunctionOnClick);
		}		
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The gap between the object and the pointer's world point is added back in OnMouseDrag,
		// so the tool keeps the spot where it was grabbed instead of jumping to centre on the
		// pointer.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		// Pauses only ScaleTo-type tweens on this object so they do not overwrite the scale set
		// below; OnMouseUp and CallTargetFunction resume them.
		iTween.Pause(gameObject,"ScaleTo");
        if(changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
		    gameObject.transform.localScale = new Vector3(1.2f,1.2f);
        }
        if(rotateFlag)
        {
            iTween.RotateTo(gameObject,iTween.Hash("x",gameObject.transform.localRotation.eulerAngles.x,"y",gameObject.transform.localRotation.eulerAngles.y,"z",rotationDegree_OnClick,"time",time,"easeType",iTween.EaseType.linear));
        }
	}	
	void OnMouseUp()
    {
        // While a screw is being driven, a release must not snap the tool back; CallTargetFunction
        // does that reset later.
        if(isDragging)
            return;
		
        iTween.Resume(gameObject,"ScaleTo");
        gameObject.transform.position = startPosition;
        gameObject.transform.localScale = new Vector3(1.0f,1.0f);
        gameObject.transform.localRotation= startRotation;
	}
	void OnMouseDrag()
	{
        if(isDragging)
            return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;	
		
		for(int i=0;i<=collisionObjects.Length-1;i++)
		{
			// A screw counts only while it is active and its collider is enabled, and both are
			// switched off once it is driven, so no screw is counted twice; a null collidingObject
			// skips every check.
			if(collidingObject!=null && collisionObjects[i].activeSelf==true && collisionObjects[i].GetComponent<BoxCollider>()!=null && collisionObjects[i].GetComponent<BoxCollider>().enabled==true)
			{
				if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
				{
                    Debug.Log("colliding"+i);		
					
					HeartCleaning_Objects.gpTools[5].GetComponent<AudioSource>().Play();
					isDragging = true;
					gameObject.GetComponent<BoxCollider>().enabled=false;
					collisionObjects[i].GetComponent<BoxCollider>().enabled=false;
					collisionObjects[i].SetActive(false);
					// The screw's world x and y are written into localPosition with z fixed at
					// 1.0.
					gameObject.transform.localPosition=new Vector3(collisionObjects[i].transform.position.x,collisionObjects[i].transform.position.y,1.0f);
					HeartCleaning_Objects.ChangeSDImage();
					screwsTightened++;
					// The break lets at most one screw be taken per drag frame; the reset waits
					// 3.5 s.
					Invoke ("CallTargetFunction",3.5f);
					break;
				}
			}
		}
	}	
	public void CallTargetFunction()
	{
		HeartCleaning_Objects.gpTools[5].GetComponent<AudioSource>().Stop();
		isDragging = false;
		HeartCleaning_Objects.CancelInvokeScrewDriver();
		gameObject.GetComponent<BoxCollider>().enabled=true;
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3(1.0f,1.0f);
		gameObject.transform.localRotation= startRotation;
		iTween.Resume(gameObject,"ScaleTo");
		// Example: the first screw leaves the count at 1 and the tool only returns; the second
		// makes it 2 and starts the exit.
		if(screwsTightened>=2)
		{
			StartCoroutine(MoveScrewDriverOut());
		}
	}
	IEnumerator MoveScrewDriverOut()
	{
		yield return new WaitForSeconds(1.0f);
		// isDragging stays true from here, so the tool ignores further drags and releases while it
		// leaves.
		isDragging = true;
		// Enabling the moveTo component with MoveOutOfScreen set carries the tool away; the 1.1 s
		// wait below lets that move play before the clock is hidden.
		this.gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
		this.gameObject.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.1f);
		Clock.SetActive(false);
		HeartCleaning_Objects.nextButton.SetActive(true);
		HeartCleaning_Objects.Balloons.SetActive(true);
	}
}

/*
 * Drives a drag-to-target injection step. Pressing picks the object up, and releasing anywhere but
 * the InjectionPoint returns it to (2.03,-3.29). Overlapping the InjectionPoint collider snaps the
 * object into place, animates two of its children for one second and then hands over to the
 * Scalpel via onComplete. Once a hit sets isDragging, further presses and drags are blocked, and
 * IsDone stops the release from sending the object back.
 */
using UnityEngine;

public class InjectionOperationScript : MonoBehaviour {
	
	public GameObject StarParticles;
	public GameObject Scalpel;
	public GameObject InjectionPoint;
	public bool isSwelling;
	
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone;
	private bool isDragging;
	
	// Use this for initialization
	void Start () {
		// The hit test in OnMouseDrag counts only while this collider is enabled.
		InjectionPoint.GetComponent<BoxCollider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    void OnMouseDown()
	{
			if(!isDragging)
			{
				InjectionPoint.SetActive(true);
				IsDone = false;
				isDragging = false;
				iTween.ScaleTo(gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.2f,"easetype",iTween.EaseType.linear));
				iTween.RotateTo(gameObject,iTween.Hash("z",-128.6f,"time",0.2f,"easetype",iTween.EaseType.linear));
				ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				// Position minus the cursor's world point, added back on each drag so the object
				// keeps its grab point instead of jumping to the cursor.
				Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				gameObject.GetComponent<ScaleTo>().enabled = false;
			}
	}
	void OnMouseUp () 
	{
			if(!IsDone)	
			{
				InjectionPoint.SetActive(false);
				iTween.ScaleTo(gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.2f,"easetype",iTween.EaseType.linear));
				iTween.RotateTo(gameObject,iTween.Hash("z",-90f,"time",0.2f,"easetype",iTween.EaseType.linear));
				gameObject.transform.position = new Vector3(2.03f , -3.29f , 0f);
				gameObject.GetComponent<ScaleTo>().enabled = true;
			}
	}
	void OnMouseDrag()
	{
		if(isDragging)return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
	
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint.GetComponent<BoxCollider>().bounds) && InjectionPoint.GetComponent<BoxCollider>().enabled)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			InjectionPoint.SetActive(false);
			IsDone = true;
			isDragging = true;
			// Both branches run the same child animations and differ only in the snap position:
			// (-0.01,-0.04) normally, (1.97,0.49) when isSwelling is set.
			if(!isSwelling)
			{
				gameObject.transform.position = new Vector3(-0.01f , -0.04f , 0f);
				iTween.MoveTo(gameObject.transform.GetChild(2).gameObject,iTween.Hash("x",0f,"y",0.43,"time",1.0f,"easetype",iTween.EaseType.linear,"islocal",true));
				// Child 2 moves to local y 0.43 while child 1 shrinks to y scale 0.03, both over 1
				// second; only this tween carries the callback, so onComplete fires once.
				iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject,iTween.Hash("y",0.03,"time",1.0f,"easetype",iTween.EaseType.linear,"oncomplete" , "onComplete" ,"oncompletetarget",gameObject));
			}
			else
			{
				gameObject.transform.position = new Vector3(1.97f , 0.49f , 0f);
				iTween.MoveTo(gameObject.transform.GetChild(2).gameObject,iTween.Hash("x",0f,"y",0.43,"time",1.0f,"easetype",iTween.EaseType.linear,"islocal",true));
				iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject,iTween.Hash("y",0.03,"time",1.0f,"easetype",iTween.EaseType.linear,"oncomplete" , "onComplete" ,"oncompletetarget",gameObject));				
			}
		}
	}
	public void onComplete() 
	{			
				// Switching StarParticles off and then on gives it a fresh activation even if it
				// was already active. After that the object slides off to x = -7 while the Scalpel
				// is shown and slides in to x = 2.51, both over 0.7 seconds.
				StarParticles.SetActive(false);
				StarParticles.SetActive(true);
				iTween.MoveTo(gameObject,iTween.Hash("x",-7f,"time",0.7f,"easetype",iTween.EaseType.linear));
				Scalpel.SetActive(true);
				iTween.MoveTo(Scalpel,iTween.Hash("x",2.51f,"time",0.7f,"easetype",iTween.EaseType.linear));
    }
}

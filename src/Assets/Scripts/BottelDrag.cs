/*
 * Drags the bottle onto SprayPoint to fill the progress bar Pbar. Pressing shows SprayPoint, Pbar
 * and the particles, and tilts the bottle 25°. Each drag frame spent overlapping SprayPoint plays
 * the bottle's audio and raises the bar's first child by 0.01 in y. When the bar is full, the
 * bottle and its helpers are hidden and Picker slides in. Releasing silences the audio and returns
 * the bottle to its rest pose at (2.49, -2.89).
 */
using UnityEngine;

public class BottelDrag : MonoBehaviour
{
	public GameObject Picker;
	public GameObject Pbar;
	public GameObject SprayPoint;
	public GameObject DrayerParticles;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone;
	private bool isDragging;
	
	void Start ()
	{
		// Starts the bar's fill child at zero height; the drag code grows this y scale from 0
		// toward 1.
		Pbar.transform.GetChild(0).transform.localScale=new Vector3 (1, 0, 1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	void OnMouseDown ()
	{

		SprayPoint.SetActive(true);
		Pbar.SetActive(true);
		DrayerParticles.SetActive(true);
		gameObject.GetComponent<ScaleTo>().enabled=false;
		iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("z",25f,"time",0.5f,"easetype",iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
	}
	
	void OnMouseUp ()
	{
		gameObject.GetComponent<AudioSource>().enabled=false;
		if(IsDone ==false)
		{
			SprayPoint.SetActive(false);
			gameObject.GetComponent<ScaleTo>().enabled=true;
			DrayerParticles.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			gameObject.transform.position=new Vector3 (2.49f, -2.89f, 0);
		}
	}
	
	void OnMouseDrag()
	{
		if (isDragging) {
			return;
		}
		
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + Offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(SprayPoint.GetComponent<BoxCollider>().bounds)) {
			
			gameObject.GetComponent<AudioSource>().enabled=true;
			// Growth is per overlapping drag frame, not per second, so the fill time depends on
			// frame rate.
			Pbar.transform.GetChild(0).transform.localScale=new Vector3 (1, Pbar.transform.GetChild(0).transform.localScale.y +0.01f,1);
			
			
			// Checks one step ahead. Starting from 0, the bar needs roughly 99 overlapping frames
			// before y + 0.01 floors to 1 and the step finishes.
			if(Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y +0.01f)==1)
			{
				gameObject.SetActive(false);
				Pbar.SetActive(false);
				SprayPoint.SetActive(false);
				DrayerParticles.SetActive(false);
				Picker.SetActive(true);
                iTween.MoveTo(Picker, iTween.Hash("x", 2.48f, "y",-3.25, "time", 0.7f, "easetype", iTween.EaseType.linear));
            }
        }
    }
}

/*
 * Makes an object freely draggable with the mouse. A press plays the Pressing clip and enlarges
 * the object to 1.2, and dragging keeps the grab point under the cursor. Release restores scale 1
 * and resumes any paused iTween ScaleTo on the object.
 */
using UnityEngine;

/// <summary>
/// OnMouse events need a collider on the object, and the handlers below use the AudioSource.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class OnlyDrag : MonoBehaviour 
{
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public AudioClip Pressing;

	void Start () 
	{
		if(gameObject.GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();	
		}
		// playOnAwake is cleared so the clip plays only from OnMouseDown.
		gameObject.GetComponent<AudioSource>().playOnAwake = false;
		gameObject.GetComponent<AudioSource>().clip = Pressing;
	}
	
    void OnMouseDown()
	{
		gameObject.GetComponent<AudioSource>().Play();
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.transform.localScale = new Vector3(1.2f , 1.2f);
	}
	
	void OnMouseUp () 
	{
		iTween.Resume(gameObject,"ScaleTo");
		gameObject.transform.localScale = new Vector3(1f , 1f);
	}
	
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
    }
}

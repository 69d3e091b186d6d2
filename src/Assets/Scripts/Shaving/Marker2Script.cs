/*
 * Plays a one-tap marker step. Pressing hides child 0, starts the Animator, disables the collider
 * so it cannot be pressed again, and starts fading LineEffect by 0.004 alpha per frame in Update.
 * After 2 s OnDone hides this marker and activates Marker3.
 */
using UnityEngine;

public class Marker2Script : MonoBehaviour {

	public GameObject LineEffect;
	private Vector3 screenPoint;
	private Vector3 offset;
	private bool isFade;
	public GameObject Marker3;

	// Use this for initialization
	void Start () 
	{
	    
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isFade)
		{
			if(LineEffect.GetComponent<tk2dSprite>().color.a >0.0f)
			{
				// The colour is forced to white while only alpha drops; from 1.0 the fade takes
				// about 250 frames.
				LineEffect.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,LineEffect.GetComponent<tk2dSprite>().color.a - 0.004f);
			}
			else
			{
				isFade = false;
			}
		}
	}
	void OnMouseDown()
	{
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		gameObject.GetComponent<Animator>().enabled = true;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		isFade = true;
		Invoke("OnDone",2.0f);
	}
	public void OnDone()
	{
		// Deactivating this object stops Update, so the fade ends here even if alpha has not
		// reached 0.
		gameObject.SetActive(false);
		Marker3.SetActive(true);
	}
}

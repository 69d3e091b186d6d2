/*
 * Pulses between its scale and 0.9 in a ping-pong loop. A click hides it and enables the bottle's
 * BoxCollider and ScaleTo, so the bottle can only be grabbed once this cap is tapped.
 */
using UnityEngine;

public class BottelCapItween : MonoBehaviour
{
	public GameObject bottel;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	void Start ()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.9f,"y",0.9f,"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnMouseDown ()
	{
		bottel.GetComponent<BoxCollider>().enabled=true;
		bottel.GetComponent<ScaleTo>().enabled=true;
		gameObject.SetActive(false);
		ScreenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
	}
}

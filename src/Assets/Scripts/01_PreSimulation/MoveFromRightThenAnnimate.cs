/*
 * Slides the object in from x 15 to where it was placed over 0.7 s, then ScalingObject pulses its
 * scale to 0.9 and back in an endless ping-pong loop.
 */
using UnityEngine;

public class MoveFromRightThenAnnimate : MonoBehaviour {

	private Vector3 StartPosition;

	// Use this for initialization
	void Start () {
		StartPosition = gameObject.transform.position;
		gameObject.transform.position = new Vector3 (15f, StartPosition.y, 0f);
		iTween.MoveTo (gameObject, iTween.Hash ("x", StartPosition.x, "y",StartPosition.y, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ScalingObject"));
	}

	public void ScalingObject()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.9f,"y",0.9f, "time", 0.4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
	// Update is called once per frame
	void Update () {
	
	}
}

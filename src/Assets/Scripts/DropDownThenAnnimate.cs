/*
 * On start, scales the object up to 1.2 over 0.5 s and back to 1 when that tween completes, then
 * shrinks it to 0.5 two seconds after start.
 */
using UnityEngine;

public class DropDownThenAnnimate : MonoBehaviour {
	Vector3 StartPosition;
	// Use this for initialization
	void Start () {
		ScallingObject ();
	}
	public void ScallingObject(){
		iTween.ScaleTo (gameObject, iTween.Hash("x",1.2f,"y",1.2f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ScaleObjecttO1"));
		Invoke ("ScaleOut", 2);

	}
	public void ScaleObjecttO1() {
		iTween.ScaleTo (gameObject, iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void ScaleOut() {
		iTween.ScaleTo (gameObject, iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Spins the object about z without end: Start turns it to 180 over 2 s, then Rotation turns it to
 * 360 and calls Start again by name.
 */
using UnityEngine;

public class RotatLeft : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.RotateTo(gameObject,iTween.Hash("z",180,"time",2f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none,"oncompletetarget",gameObject,"oncomplete","Rotation"));
	
	}

	public void Rotation()
	{
		iTween.RotateTo(gameObject,iTween.Hash("z",360,"time",2f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none,"oncompletetarget",gameObject,"oncomplete","Start"));

	}
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;


public class DeadBeeAnim : MonoBehaviour {
	// Use this for initialization
	void Start () {

		// Slides down to local y -7 over 0.7 s, then calls onComplete.
		iTween.MoveTo (this.gameObject,iTween.Hash ("y", -7f, "time", 0.7f, "easetype", iTween.EaseType.linear,"oncomplete","onComplete","oncompletetarget",this.gameObject,"islocal",true ));
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Must keep this exact name, because it is the "oncomplete" string passed to iTween.
	/// </summary>
	public void onComplete(){
	this.gameObject.SetActive (false);
	}
}

/*
 * Fades a tk2dSprite's alpha in or out by alphaRate each frame, then disables itself. The starting
 * alpha is set from the direction flag in both Start and OnEnable, so re-enabling the component
 * restarts the fade from 0 or 1. FadingIn takes priority if both flags are set.
 */
using UnityEngine;

public class FadeAnim : MonoBehaviour {
	public bool FadingOut = false;
	public bool FadingIn = false;
	public float alphaRate;
	// Use this for initialization
	void Start () {
		if (FadingIn == true) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r,gameObject.GetComponent<tk2dSprite> ().color.g,gameObject.GetComponent<tk2dSprite> ().color.b, 0);
		} else if (FadingOut == true) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r,gameObject.GetComponent<tk2dSprite> ().color.g,gameObject.GetComponent<tk2dSprite> ().color.b, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The step is per frame, not per second: with alphaRate 0.02 a full fade takes 50 frames.
		// On reaching the bound the flag is cleared, so it must be set again before the next
		// enable.
		if (FadingIn == true) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a+alphaRate);
			if(gameObject.GetComponent<tk2dSprite>().color.a >= 1f){
				gameObject.GetComponent<FadeAnim>().enabled = false;
				FadingIn = false;
			}
		} else if (FadingOut == true) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a-alphaRate);
			if(gameObject.GetComponent<tk2dSprite>().color.a <= 0f){
				gameObject.GetComponent<FadeAnim>().enabled = false;
				FadingOut = false;

			}
		}
	
	
	}
	void OnEnable(){
		if (FadingIn == true) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r,gameObject.GetComponent<tk2dSprite> ().color.g,gameObject.GetComponent<tk2dSprite> ().color.b, 0);
		} else if (FadingOut == true) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r,gameObject.GetComponent<tk2dSprite> ().color.g,gameObject.GetComponent<tk2dSprite> ().color.b, 1);
		}

	}
}

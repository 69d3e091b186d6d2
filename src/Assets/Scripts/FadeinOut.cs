/*
 * Pulses a tk2dSprite endlessly between nearly transparent and nearly opaque, starting with a
 * fade-out, at 0.01 alpha per frame (about 100 frames each way), and forces its colour to white.
 */
using UnityEngine;

public class FadeinOut : MonoBehaviour {
	bool isFadingIn;
	bool isFadingOut=  true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isFadingOut == true) {

			gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,gameObject.GetComponent<tk2dSprite>().color.a-0.01f);
			if(gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
			{
				isFadingOut = false;
				isFadingIn = true;
			}

		}
		if (isFadingIn == true) {
			
			gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,gameObject.GetComponent<tk2dSprite>().color.a+0.01f);
			if(gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
			{
				isFadingOut = true;
				isFadingIn = false;
			}
		
		}

	}
}

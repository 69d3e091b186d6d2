/*
 * Fades a tk2dSprite's alpha in from 0 or out from 1 by alphaRate per frame, keeping its colour,
 * and disables itself when the fade ends. The start alpha is set in OnEnable and again in Start.
 * Because the flag is cleared at the end, a later enable fades nothing until a flag is set again.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour { 
	
	public bool FadingOut;
	public bool FadingIn;
	public float alphaRate;
	
	void Start () {
		if(FadingIn){
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,0);
		}else if(FadingOut){
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,1);
		}	
	}
	
	/// <summary>
	/// Each frame adds or subtracts alphaRate, so a rate of 0.05 reaches full opacity after 20
	/// frames, and the speed follows the frame rate. FadingIn wins if both flags are set.
	/// </summary>
	void Update () {
		if(FadingIn){
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,gameObject.GetComponent<tk2dSprite>().color.a+alphaRate);
			if(gameObject.GetComponent<tk2dSprite>().color.a >=1)
			{
				gameObject.GetComponent<FadeInOut>().enabled = false;
				FadingIn = false;
			}		
		}else if(FadingOut){
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,gameObject.GetComponent<tk2dSprite>().color.a-alphaRate);
			if(gameObject.GetComponent<tk2dSprite>().color.a <=0)
			{
				gameObject.GetComponent<FadeInOut>().enabled = false;
				FadingOut = false;
			}
		}
	}
	
	/// <summary>
	/// Runs before Start on the first activation and on every re-enable, resetting the start alpha
	/// so a restarted fade begins from 0 or 1.
	/// </summary>
	void OnEnable(){
		if(FadingIn){
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,0);
		}else if(FadingOut){
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,1);
		}
	}
}

/*
 * Pulses a tk2d sprite's alpha down and up forever, changing it by alphaRate each frame and
 * reversing at 0 and 1; it starts by fading out.
 */
using UnityEngine;

public class FadeInOutNew : MonoBehaviour
{
	private bool FadingOut;

	private bool FadingIn;

	public float alphaRate;

	private void Start()
	{
		this.FadingOut = true;
	}

	private void Update()
	{
		// The step is per frame, not per second: with alphaRate 0.02 a half cycle from 1 to 0
		// takes 50 frames.
		if (this.FadingIn)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, base.gameObject.GetComponent<tk2dSprite>().color.a + this.alphaRate);
			if (base.gameObject.GetComponent<tk2dSprite>().color.a >= 1f)
			{
				this.FadingIn = false;
				this.FadingOut = true;
			}
		}
		else if (this.FadingOut)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, base.gameObject.GetComponent<tk2dSprite>().color.a - this.alphaRate);
			if (base.gameObject.GetComponent<tk2dSprite>().color.a <= 0f)
			{
				this.FadingOut = false;
				this.FadingIn = true;
			}
		}
	}
}

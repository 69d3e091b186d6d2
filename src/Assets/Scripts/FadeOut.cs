/*
 * Fades a tk2d sprite's alpha in or out by a fixed step each frame, depending on which flag is
 * set; fade-in is checked first. Start and OnEnable both reset alpha to the starting value, so
 * re-enabling the component restarts the fade. When alpha reaches its end value, Update disables
 * the component and clears the flag.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour
{
	public bool FadingOut;

	public bool FadingIn;

	public float alphaRate;

	private void Start()
	{
		if (this.FadingIn)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, 0f);
		}
		else if (this.FadingOut)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, 1f);
		}
	}

	private void Update()
	{
		if (this.FadingIn)
		{
			// The step is applied per frame, not per second, so the fade length depends on frame
			// rate: with alphaRate 0.02, alpha goes from 0 to 1 in 50 frames.
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, base.gameObject.GetComponent<tk2dSprite>().color.a + this.alphaRate);
			if (base.gameObject.GetComponent<tk2dSprite>().color.a >= 1f)
			{
				base.gameObject.GetComponent<FadeOut>().enabled = false;
				// Clearing the flag means a later re-enable neither resets alpha nor fades again
				// unless a flag is set anew.
				this.FadingIn = false;
			}
		}
		else if (this.FadingOut)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, base.gameObject.GetComponent<tk2dSprite>().color.a - this.alphaRate);
			if (base.gameObject.GetComponent<tk2dSprite>().color.a <= 0f)
			{
				base.gameObject.GetComponent<FadeOut>().enabled = false;
				this.FadingOut = false;
			}
		}
	}

	private void OnEnable()
	{
		if (this.FadingIn)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, 0f);
		}
		else if (this.FadingOut)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(base.gameObject.GetComponent<tk2dSprite>().color.r, base.gameObject.GetComponent<tk2dSprite>().color.g, base.gameObject.GetComponent<tk2dSprite>().color.b, 1f);
		}
	}
}

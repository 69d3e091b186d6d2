/*
 * Grows the first child's x scale to 1 over three linear seconds, then deactivates this object
 * through iTween's oncomplete; ShowInterstitial is invoked after half a second.
 */
using UnityEngine;

public class AdsLoadingBar : MonoBehaviour
{
	public bool showCrossPromo;

	private void Start()
	{
		iTween.ScaleTo(base.gameObject.transform.GetChild(0).gameObject, iTween.Hash(new object[]
		{
			"x",
			1f,
			"time",
			3f,
			"easeType",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"HideLoading"
		}));
		base.Invoke("ShowInterstitial", 0.5f);
	}

	public void ShowInterstitial()
	{
	}

	public void HideLoading()
	{
		base.gameObject.SetActive(false);
	}
}

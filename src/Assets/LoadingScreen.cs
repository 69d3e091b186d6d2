/*
 * Shows a loading overlay. Start scales the first child's x to 1 over 3 s as a progress bar, and
 * then SetLoadingFalse deactivates the whole overlay. CallAds runs 0.5 s after Start and only logs
 * a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
	public bool isInter = false;
	private void Start()
	{
		iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "SetLoadingFalse"));
		Invoke("CallAds", 0.5f);
	}

	public void CallAds()
	{
		Debug.Log("Ads");
	}

	public void SetLoadingFalse()
	{
		gameObject.SetActive(value: false);
	}
}

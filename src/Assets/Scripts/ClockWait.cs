/*
 * After a delay of 3 seconds if the loading object is active, otherwise 0.01 seconds, shows the
 * clock only in expert mode.
 */
using UnityEngine;

public class ClockWait : MonoBehaviour
{
	public GameObject Clock;

	public GameObject Loading;

	private void Start()
	{
		if (this.Loading.activeSelf)
		{
			base.Invoke("ShowClock", 3f);
		}
		else
		{
			base.Invoke("ShowClock", 0.01f);
		}
	}

	public void ShowClock()
	{
		if (GameManager.Instance.isExpert)
		{
			this.Clock.SetActive(true);
		}
		else
		{
			this.Clock.SetActive(false);
		}
	}

	private void Update()
	{
	}
}

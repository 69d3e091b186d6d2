/*
 * After one second, toggles this object over and over, hidden for three seconds, then shown for
 * half a second, rescheduling itself each time.
 */
using UnityEngine;

public class BlinkEffect : MonoBehaviour
{
	private void Start()
	{
		base.Invoke("OnMyEffect", 1f);
	}

	private void Update()
	{
	}

	private void OnMyEffect()
	{
		if (base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(false);
			base.Invoke("OnMyEffect", 3f);
		}
		else
		{
			base.gameObject.SetActive(true);
			base.Invoke("OnMyEffect", 0.5f);
		}
	}
}

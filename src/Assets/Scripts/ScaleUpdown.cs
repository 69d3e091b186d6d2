/*
 * Pulses the object forever by ping-ponging its x and y scale to 0.8 at iTween's default duration.
 */
using UnityEngine;

public class ScaleUpdown : MonoBehaviour
{
	private void Start()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.8f,
			"y",
			0.8f,
			"easetype",
			iTween.EaseType.linear,
			"looptype",
			iTween.LoopType.pingPong
		}));
	}

	private void Update()
	{
	}
}

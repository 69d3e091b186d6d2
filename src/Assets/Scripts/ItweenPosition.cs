/*
 * Moves the object to world y -4.23 in 0.05 s at start; x and z stay.
 */
using UnityEngine;

public class ItweenPosition : MonoBehaviour
{
	private void Start()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"y",
			-4.23f,
			"time",
			0.05f,
			"easetype",
			iTween.EaseType.linear
		}));
	}

	private void Update()
	{
	}
}

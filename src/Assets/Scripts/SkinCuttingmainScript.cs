/*
 * Logs an analytics event chosen by whether character 0 is selected, and loads the next or
 * previous scene by build index.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class SkinCuttingmainScript : MonoBehaviour
{
	private void Start()
	{
		if (GameManager.Instance.characterID == 0)
		{
			Analytics.CustomEvent("Level_2_1_2");
		}
		else
		{
			Analytics.CustomEvent("Level_2_11_2");
		}
	}

	private void Update()
	{
	}

	public void NextButton()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void Backbutton()
	{
		Application.LoadLevel(Application.loadedLevel - 1);
	}
}

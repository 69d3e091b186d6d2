/*
 * Sends one analytics event on start, chosen by whether the character ID is 0, and loads the
 * neighbouring scene by build index on next or back.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class ElbowBoneScene : MonoBehaviour {

	public GameObject Clock;
	void Start () {
		if(GameManager.Instance.characterID == 0)
		{
			Analytics.CustomEvent("Level_2_2_3");
		}
		else
		{
			Analytics.CustomEvent("Level_2_12_3");
		}
	}
	public void onNextClick()
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel-1);
	}	

	void Update () {
	}
}

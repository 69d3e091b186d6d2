/*
 * Records one analytics event on load, picked by isFinger and by whether characterID is 0. It also
 * offers buttons that clear the tool counter and step one build index forward or back.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class BoneSceneScript : MonoBehaviour {

	public GameObject lodingImage;
	public bool isFinger;
	// Use this for initialization
	void Start () {
		if(!isFinger)
		{
			if(GameManager.Instance.characterID == 0)
			{
                Analytics.CustomEvent("Level_2_7_3");
			}
			else
			{
                Analytics.CustomEvent("Level_2_17_3");
			}
		}
		else
		{
			if(GameManager.Instance.characterID == 0)
			{
                Analytics.CustomEvent("Level_2_3_3");
			}
			else
			{
                Analytics.CustomEvent("Level_2_13_3");
			}
		}
	}
	public void NextButton()
	{
		GameManager.Instance.ToolCounter = 0;
		// Assumes a scene exists at the next build index; BackButton likewise needs one before the
		// current index.
		Application.LoadLevel(Application.loadedLevel+1);
	}
	public void BackButton()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel(Application.loadedLevel-1);
	}
}

/*
 * Logs an analytics event picked by character ID, shows that character, and offers buttons that
 * load LevelSelection or MiniGame.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class XrayScene : MonoBehaviour
{
	
	public GameObject Characters;
	
	// Use this for initialization
	void Start ()
	{
		if(GameManager.Instance.characterID==0)
		{
			Analytics.CustomEvent("Level_2_6_1");
		}
		else
		{
			Analytics.CustomEvent("Level_2_16_1");
		}
		
		Characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
	}
	
	public void onBackClick()
	{
		Application.LoadLevel("LevelSelection");
	}
	
	public void onNextClick()
	{
		Application.LoadLevel("MiniGame");
	}

	// Update is called once per frame
	void Update ()
	{
				
	}
}

/*
 * Logs an analytics event chosen by characterID (0 or any other value) at start, and moves one
 * scene back or forward in build order.
 */
using UnityEngine;
using UnityEngine.Analytics;


public class RibsJoining : MonoBehaviour 
{
	
	void Start ()
	{
		if(GameManager.Instance.characterID == 0)
		{
			Analytics.CustomEvent("Level_2_5_3");
		}
		else
		{
			Analytics.CustomEvent("Level_2_15_3");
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
	
	void Update () 
	{
	
	}
}

using UnityEngine.Analytics;
using UnityEngine;

public class BrainCleaningScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// characterID 0 logs the first event name; any other ID logs the second.
		if (GameManager.Instance.characterID == 0) {
			Analytics.CustomEvent("Level_2_1_3");
		}
		else {
			Analytics.CustomEvent("Level_2_11_3");
		}
	
	}

	//Dnoe on button click
	public void onNextClick()//Go to next level
	{
		// Relies on the next scene sitting one index higher in the build order.
		Application.LoadLevel(Application.loadedLevel+1);
		
	}
	//Dpone on button click
	public void onBackClick()//Go to previous level
	{
		Application.LoadLevel(Application.loadedLevel-1);
	}
	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * Entry scene of the sequence. It logs a per-character analytics event and sets isScene, Back
 * returns to LevelSelection, and Next loads the next build index.
 */
using UnityEngine;
public class BackBoneXray : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(GameManager.Instance.characterID==0)
				UnityEngine.Analytics.Analytics.CustomEvent("Level_2_9_1");
		else
			UnityEngine.Analytics.Analytics.CustomEvent("Level_2_19_1");

		GameManager.Instance.isScene = true;
	}
	
	public void onBackClick()
	{
		Application.LoadLevel("LevelSelection");     
	}

	public void onNextClick()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

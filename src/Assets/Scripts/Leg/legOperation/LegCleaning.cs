/*
 * Sets up the leg cleaning scene: logs an analytics event chosen by characterID, shows the
 * Characters child whose index is that ID, and resets the shared ToolCounter before loading the
 * next scene or LevelSelection.
 */
using UnityEngine;

public class LegCleaning : MonoBehaviour {

    public GameObject Characters;

	// Use this for initialization
	void Start () {

        if (GameManager.Instance.characterID == 0)
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_4_1");
        }
        else 
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_14_1");
        }

        Characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
	}

    public void NextScene() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel + 1);
    } 
    public void PreviousScene() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("LevelSelection");
    }
}

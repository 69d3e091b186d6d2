/*
 * Logs an analytics event picked by characterID on start, and resets the shared ToolCounter before
 * moving one scene forward or back by build index.
 */
using UnityEngine;

public class LegOperationScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (GameManager.Instance.characterID == 0)
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_4_3");
        }
        else
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_14_3");
        }
	}

    public void NextScene() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel + 1);
    } 
    public void PreviousScene() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel - 1);
    }
}

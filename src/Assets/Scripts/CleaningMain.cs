/*
 * Sends one of four custom analytics events when the scene starts. The event is picked by isFinger
 * and by whether GameManager's characterID is 0. Both buttons zero the shared ToolCounter before
 * loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CleaningMain : MonoBehaviour {
	public GameObject Clock;
	public bool isFinger;
	void Start () {
		if (isFinger) {
			if (GameManager.Instance.characterID == 0) {
				UnityEngine.Analytics.Analytics.CustomEvent ("Level_2_3_1");
			} else {
				UnityEngine.Analytics.Analytics.CustomEvent ("Level_2_13_1");
			}
				} 
		else {
			if (GameManager.Instance.characterID == 0) {
				UnityEngine.Analytics.Analytics.CustomEvent ("Level_2_7_1");
			} else {
				UnityEngine.Analytics.Analytics.CustomEvent ("Level_2_17_1");
			}
				
		}
	
	}
	/// <summary>
	/// Loads the scene at the next build index. ToolCounter is reset first, as BackButton also
	/// does.
	/// </summary>
	public void NextButton(){
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel (Application.loadedLevel+1);
	}

	public void BackButton(){
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("LevelSelection");
	}

}

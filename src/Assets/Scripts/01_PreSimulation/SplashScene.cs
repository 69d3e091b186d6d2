/*
 * Shows the chosen character, the child of Characters at GameManager.characterID. Both buttons
 * reset ToolCounter to 0 before loading CheckUpScene or the previous build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour {

	public  GameObject Characters;
	// Use this for initialization
	void Start () {
	
		Characters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
	}
	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("CheckUpScene");
	}

	public void PreviousScene()
	{ GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel(Application.loadedLevel-1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}

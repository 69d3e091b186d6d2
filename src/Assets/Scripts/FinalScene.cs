using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// These are build indices, so reordering scenes in the build settings changes where each
	/// button goes.
	/// </summary>
	public void NextPatient(){
		SceneManager.LoadScene (1);
	}
	public void backButton(){
		SceneManager.LoadScene (6);
	}
	public void Home(){
		SceneManager.LoadScene (0);
	}
	public void Replay(){
		SceneManager.LoadScene (2);
	}
}

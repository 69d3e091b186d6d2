/*
 * On start, logs an analytics event and shows the loading object; after 3 s it slides the scroller
 * to x -0.7 and replays the SceneBox banner with a new title. Clicking a character stores its id
 * and loads the next scene, and back loads the previous one.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class CharacterSelection : MonoBehaviour
{
	public GameObject MY_Scroller;

	public GameObject loading;

	private void Start()
	{
		Analytics.CustomEvent("Level_2");
		this.loading.SetActive(true);
		base.Invoke("ShowCharacters", 3f);
	}

	public void ShowCharacters()
	{
		iTween.MoveTo(this.MY_Scroller, iTween.Hash(new object[]
		{
			"x",
			-0.7f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
		GameObject.Find("SceneBox").GetComponent<Animator>().Play("BannerAnim", -1, 0f);
		GameObject.Find("SceneBox").transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "Select Your Patient";
	}

	public void onCharacterClick(tk2dUIItem Charac)
	{
		// The clicked item's GameObject name must be an integer string; otherwise int.Parse throws
		// and no scene loads.
		GameManager.Instance.characterID = int.Parse(Charac.name);
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel - 1);
	}

	private void Update()
	{
	}
}

/*
 * Manages the player's display name and avatar picture, kept in PlayerPrefs under Saved_Name and
 * Saved_Avatar. Start restores both if either holds a non-default value. EditName and ChangeDP
 * change only the preview. HidePopUp copies the preview into the in-game display and writes both
 * keys back. ShowPopUp opens the editor only while neither the reward nor the level-up popup is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarLevelScript : MonoBehaviour {

	public GameObject DP_inGame;
	public GameObject Dp_Preview;
	public GameObject Avatars;

	public GameObject PopUp;
	public GameObject PopUp_Wall;

	public GameObject RewardPopUp;
	public GameObject LevelUpPopUp;

	public GameObject Dummy_iMAGE;

	public Text Name_Preview;
	public Text Name_InGame;
	public Text Entered_Name;
	public Text Place_Holder;

	int Avatar_Number;

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetString ("Saved_Name") != string.Empty) 
		{
			Name_InGame.text = PlayerPrefs.GetString ("Saved_Name");
			Place_Holder.text = Name_InGame.text;
			Name_Preview.text = Name_InGame.text;
		} 

		// Avatar index 0 with no name counts as nothing saved, so the dummy image stays. A saved
		// name alone still loads avatar child 0, because GetInt returns 0 for a missing key.
		if (PlayerPrefs.GetInt ("Saved_Avatar") != 0 || PlayerPrefs.GetString ("Saved_Name") != string.Empty) 
		{
			Avatar_Number = PlayerPrefs.GetInt ("Saved_Avatar");
			Dp_Preview.GetComponent<Image> ().sprite = Avatars.transform.GetChild (Avatar_Number).gameObject.GetComponent<Image> ().sprite;
			DP_inGame.GetComponent <Image> ().sprite = Dp_Preview.GetComponent <Image> ().sprite;
			DP_inGame.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			DP_inGame.GetComponent<Image> ().enabled = true;

			Dummy_iMAGE.SetActive (false);
		}
	}
	
	public void EditName()
	{
		Name_Preview.text = Entered_Name.text;
	}

	public void ChangeDP(GameObject avatar)
	{
		// The clicked avatar's GameObject name must parse as an integer child index of Avatars; a
		// non-numeric name makes int.Parse throw.
		Avatar_Number = int.Parse (avatar.name);
		Debug.Log("AVATAR NUMBER IS = "+ Avatar_Number);

		Avatars.transform.GetChild (Avatar_Number).gameObject.SetActive(true);

		Dp_Preview.GetComponent<Image> ().sprite = Avatars.transform.GetChild (Avatar_Number).gameObject.GetComponent<Image> ().sprite;
	}

	public void ShowPopUp()
	{
        Debug.Log("coming in show pop uppppppppp");
		if (!RewardPopUp.activeSelf && !LevelUpPopUp.activeSelf) 
		{
            Debug.Log("ShowPopUp");
			PopUp.transform.GetChild(0).GetComponent<Animator>().enabled = true;
			PopUp.SetActive (true);
			PopUp_Wall.SetActive (true);
		}
	}

	public void HidePopUp()
	{
        Debug.Log("HidePopUp");
		PopUp_Wall.SetActive (false);
		PopUp.transform.GetChild (0).GetComponent <Animator> ().enabled = false;
		// With the animator disabled, the scale is reset by hand so the next opening starts from
		// normal size.
		PopUp.transform.GetChild (0).transform.localScale = new Vector3(1f, 1f, 1f);
		PopUp.SetActive (false);

		DP_inGame.GetComponent <Image> ().sprite = Dp_Preview.GetComponent <Image> ().sprite;
		DP_inGame.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		DP_inGame.GetComponent<Image> ().enabled = true;

		Dummy_iMAGE.SetActive (false);

		Name_InGame.text = Name_Preview.text;

		// If ChangeDP was not called this session, this saves the index loaded in Start, or 0.
		PlayerPrefs.SetInt ("Saved_Avatar", Avatar_Number);
		PlayerPrefs.SetString ("Saved_Name", string.Empty + Name_InGame.text);

		Debug.Log (string.Empty + Name_InGame.text);
	}
}

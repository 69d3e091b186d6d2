/*
 * Runs the level-selection map. On load it reads saved progress, lives and coins from PlayerPrefs,
 * marks finished levels and tweens the map toward the current level, then enables scrolling.
 * Clicking a level walks a pointer step by step to it, stores the choice in GameManager and opens
 * a popup whose intern and expert buttons load the level's scene; expert costs two lives. A life
 * popup trades coins for lives and drains the coin counter one coin per short tick through
 * SubtractCoins. Several buttons act only while the popup's first child has zero scale, which
 * onCrossClick sets when closing it.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;

/// <summary>
/// Children of Levels, Blue, Locks and the popup are all addressed by position, so the scene must
/// keep them in level order with matching counts. Index 19 is touched directly, so at least twenty
/// levels are expected.
/// </summary>
public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Index of the furthest unlocked level, read from the "GameLevel" key. Children 0 through this
    /// index are unlocked, and the ones below it count as finished.
    /// </summary>
    private int LevelId;
	public GameObject Levels;
    public GameObject Loading;
	public GameObject Locks;
	public GameObject Blue;
	public GameObject Pointer;
	public GameObject Expertbtn;
    public GameObject Internbtn;
	public GameObject StarParticle;
    public GameObject My_Scroller;
	public GameObject PopUp;
    public GameObject LifePopUp;
    public GameObject LifeBar;
    public GameObject CoinsBar;
    public GameObject LifeCoins;

    /// <summary>
    /// Coins still to be removed by the SubtractCoins chain; zero means no chain is running.
    /// </summary>
    int coinsToSubtract;
    /// <summary>
    /// Child index of the level last clicked; it keeps its old value when no child name matches.
    /// </summary>
    int CurPos;
    int nextPos;
    int count;

	// Use this for initialization
    void Start()
    {
        
        // Each bar shows its number in the tk2dTextMesh on its first child.
        LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();

        CoinsBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
        
        // The remote tuning flag only changes how long the map waits before ShowScrollAnim runs:
        // three seconds instead of about one hundredth of a second.
        if (RemoteTuningVariables.testBool)
        {
            Invoke("ShowScrollAnim", 3);
        }
        else
        {
            Invoke("ShowScrollAnim", 0.01f);
        }
    }

    /// <summary>
    /// Reached through Invoke from Start. It sends the "Level_2" analytics event, pays any pending
    /// reward, unlocks modes, lays out progress and places the pointer.
    /// </summary>
    public void ShowScrollAnim()
    {
        Analytics.CustomEvent("Level_2");
        // Store's fourth child is a reward banner; its second and third children are hidden before
        // the banner may be shown below.
        GameObject.Find("Store").transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
        GameObject.Find("Store").transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
        // Returning from a finished level pays a one-time reward: 50 coins in expert mode, 25
        // otherwise. The new total is saved at once, but the coin bar only changes when
        // UpdateCoins runs 2.5 seconds later, so the "+50" or "+25" banner shows first.
        if(GameManager.Instance.isFromLast)
        {
            if (GameManager.Instance.isExpert == true)
            {
                GameObject.Find("Store").transform.GetChild(3).gameObject.SetActive(true);
                GameObject.Find("Store").transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+50";
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 50);
                
                Invoke("UpdateCoins", 2.5f);
            }
            else
            {
                GameObject.Find("Store").transform.GetChild(3).gameObject.SetActive(true);
                GameObject.Find("Store").transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+25";
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 25);

                Invoke("UpdateCoins", 2.5f);
            }

        }

        // Clearing the flag means a later run of this method pays nothing unless the flag is set
        // again.
        GameManager.Instance.isFromLast = false;

        // A saved "isExpert" of 1 unlocks the expert button by enabling its tk2dButton and hiding
        // its first child.
        if(PlayerPrefs.GetInt("isExpert") == 1)
        {
            Expertbtn.GetComponent<tk2dButton>().enabled = true;
            Expertbtn.transform.GetChild(0).gameObject.SetActive(false);
        }
       LevelId = PlayerPrefs.GetInt("GameLevel");

       // The scroll content is first placed at y 10.64 and then tweened over one second to a stop
       // chosen by level. openScroller is called when the tween completes.
       My_Scroller.transform.GetChild(1).transform.localPosition = new Vector3(0, 10.64f, 0);

        // On a normal visit the stop comes from the saved LevelId; otherwise it comes from
        // GameManager.NextLevel. Levels 9 to 11 scroll to y -4.6, 12 and above to -8.9, and 0 to 8
        // to y 0. For example, LevelId 10 gives -4.6.
        if (GameManager.Instance.isFirstTime == false)
        {
            if (LevelId > 8 && LevelId < 12)
            {
                iTween.MoveTo(My_Scroller.transform.GetChild(1).gameObject, iTween.Hash("y", -4.6f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroller"));
            }
            else if (LevelId >= 12)
            {
                iTween.MoveTo(My_Scroller.transform.GetChild(1).gameObject, iTween.Hash("y", -8.9f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroller"));
            }
            else
            {
                iTween.MoveTo(My_Scroller.transform.GetChild(1).gameObject, iTween.Hash("y", 0f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroller"));
            }
        }
        else
        {
            
            if (GameManager.Instance.NextLevel > 8 && GameManager.Instance.NextLevel < 12)
            {
                iTween.MoveTo(My_Scroller.transform.GetChild(1).gameObject, iTween.Hash("y", -4.6f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroller"));
            }
            else if (GameManager.Instance.NextLevel >= 12)
            {
                iTween.MoveTo(My_Scroller.transform.GetChild(1).gameObject, iTween.Hash("y", -8.9f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroller"));
            }
            else
            {
                iTween.MoveTo(My_Scroller.transform.GetChild(1).gameObject, iTween.Hash("y", 0f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroller"));
            }
        }

        Debug.Log(LevelId);
        // Marks progress. For LevelId 3, children 0 to 2 show their Blue child and hide their
        // Levels child, child 3 shows its Levels button, and all four get an enabled button and a
        // hidden lock. The loop is inclusive, so LevelId must be a valid child index in Levels,
        // Blue and Locks.
        for (int a = 0; a <= LevelId; a++)
        {
            if(a < LevelId)
            {
                Blue.transform.GetChild(a).gameObject.SetActive(true);
                Levels.transform.GetChild(a).gameObject.SetActive(false);
            }
            else
            {
                Levels.transform.GetChild(a).gameObject.SetActive(true);   
            }
            Levels.transform.GetChild(a).GetComponent<tk2dButton>().enabled = true;
			Locks.transform.GetChild(a).gameObject.SetActive(false);
        }

        // When the game is complete, index 19 is shown as finished too, because the loop above
        // leaves the level at LevelId as an active Levels button.
        if (PlayerPrefs.GetInt("isGameComplete") == 1)
        {
            Blue.transform.GetChild(19).gameObject.SetActive(true);
            Levels.transform.GetChild(19).gameObject.SetActive(false);
        }


		// The pointer sits 0.05 left of and 0.4 above a level, and the star particle sits 0.2
		// below it. On a normal visit both mark LevelId; otherwise the pointer starts at
		// CurrentLevel, the star marks NextLevel, and openScroller later moves the pointer to
		// NextLevel.
		if(GameManager.Instance.isFirstTime == false)
		{
			Pointer.transform.position = new Vector3 (Levels.transform.GetChild (LevelId).transform.position.x-0.05f, Levels.transform.GetChild (LevelId).transform.position.y+0.4f, 0f);
			StarParticle.transform.position = new Vector3 (Levels.transform.GetChild (LevelId).transform.position.x, Levels.transform.GetChild (LevelId).transform.position.y-0.2f, 0f);
        }
		else{
			Pointer.transform.position = new Vector3 (Levels.transform.GetChild (GameManager.Instance.CurrentLevel).transform.position.x-0.05f, Levels.transform.GetChild (GameManager.Instance.CurrentLevel).transform.position.y+0.4f, 0f);
			StarParticle.transform.position = new Vector3 (Levels.transform.GetChild (GameManager.Instance.NextLevel).transform.position.x, Levels.transform.GetChild (GameManager.Instance.NextLevel).transform.position.y-0.2f, 0f);
		}

    }

    /// <summary>
    /// Runs when the scroll tween ends. On a normal visit it enables scrolling at once. Otherwise
    /// it first tweens the pointer to NextLevel over half a second and leaves scrolling to
    /// openScroll, so scrolling is enabled only after the pointer arrives.
    /// </summary>
    public void openScroller()
    {
        if (GameManager.Instance.isFirstTime == false)
        {
            My_Scroller.GetComponent<tk2dUIScrollableArea>().enabled = true;
        }
        else
        {
            Debug.Log(GameManager.Instance.NextLevel);
            iTween.MoveTo(Pointer, iTween.Hash("x", Levels.transform.GetChild(GameManager.Instance.NextLevel).transform.position.x - 0.05f, "y", Levels.transform.GetChild(GameManager.Instance.NextLevel).transform.position.y + 0.4f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openScroll"));

        }
    }

    /// <summary>
    /// Called 2.5 seconds after the reward is saved. It copies the saved total into the coin bar
    /// and hides the reward banner.
    /// </summary>
    public void UpdateCoins()
    {
        CoinsBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
        GameObject.Find("Store").transform.GetChild(3).gameObject.SetActive(false);
    }
    public void openScroll()
    {
        My_Scroller.GetComponent<tk2dUIScrollableArea>().enabled = true;
    }

    /// <summary>
    /// Returns to the scene named "CharacterSelection".
    /// </summary>
    public void onBackClick()
    {
        Application.LoadLevel("CharacterSelection");
    }

    /// <summary>
    /// Handles a level among the first ten children. It stops the pointer's Animator, resets its
    /// scale and disables scrolling, then finds the clicked level by comparing names.
    /// </summary>
    IEnumerator LevelClick(GameObject Level)
    {
        
		Pointer.GetComponent<Animator> ().enabled = false;
		Pointer.transform.localScale = new Vector3 (1f, 1f, 1f);

        My_Scroller.GetComponent<tk2dUIScrollableArea>().enabled = false;
        for (int a = 0; a <= 9; a++)
        {
			if (Levels.transform.GetChild (a).gameObject.name == Level.name) {
				CurPos = a;
			}
        }
        // Buttons 0 to LevelId are disabled in both rows so that no other level can be clicked
        // while the pointer walks; onCrossClick enables them again.
        for (int b = 0; b <= LevelId; b++)
        {
			Blue.transform.GetChild (b).gameObject.GetComponent<tk2dButton> ().enabled = false;
			Levels.transform.GetChild (b).gameObject.GetComponent<tk2dButton> ().enabled = false;
        }
        // The pointer moves one level per half-second, visiting every index from its start
        // (LevelId on a normal visit, NextLevel otherwise) to the clicked level. For a start of 5
        // and a click on 2 it visits 5, 4, 3 and 2, taking two seconds. Clicking the start level
        // moves nothing.
        if (GameManager.Instance.isFirstTime == false)
        {
            
            if (CurPos < LevelId)
            {
                for (int i = LevelId; i >= CurPos; i--)
                {
					iTween.MoveTo (Pointer, iTween.Hash ("x", Levels.transform.GetChild (i).transform.position.x - 0.05f, "y", Levels.transform.GetChild (i).transform.position.y +0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else if(CurPos > LevelId)
            {
                for (int i = LevelId; i <= CurPos; i++)
                {
					iTween.MoveTo (Pointer, iTween.Hash ("x", Levels.transform.GetChild (i).transform.position.x-0.05, "y", Levels.transform.GetChild (i).transform.position.y +0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }
        else{
            if (CurPos < GameManager.Instance.NextLevel)
            {
                for (int i = GameManager.Instance.NextLevel; i >= CurPos; i--)
                {
					iTween.MoveTo (Pointer, iTween.Hash ("x", Levels.transform.GetChild (i).transform.position.x-0.05f, "y", Levels.transform.GetChild (i).transform.position.y +0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else if(CurPos > GameManager.Instance.NextLevel)
            {
                for (int i = GameManager.Instance.NextLevel; i <= CurPos; i++)
                {
					iTween.MoveTo (Pointer, iTween.Hash ("x", Levels.transform.GetChild (i).transform.position.x-0.05, "y", Levels.transform.GetChild (i).transform.position.y +0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
        
        
        }


        // Both mode buttons take the level's name. When either is passed to onInternClick or
        // onExpertClick, that name is loaded as the chosen level's scene.
        Internbtn.name = Level.name;
        Expertbtn.name = Level.name;

        // On a name match the choice is stored in GameManager: the index becomes CurrentLevel and
        // NextLevel, LastCharacterId is the index itself, and characterID is 0 for this lower
        // group. The popup opens with the level's entry under its third child.
        for (int z = 0; z <= 9; z++)
        {
			if (Levels.transform.GetChild (z).gameObject.name == Level.name) {
				GameManager.Instance.LastCharacterId = z;
				GameManager.Instance.CurrentLevel = z;
				GameManager.Instance.NextLevel = z;
				GameManager.Instance.characterID = 0;
                PopUp.SetActive(true);
				PopUp.transform.GetChild (0).transform.GetChild (2).transform.GetChild (z).gameObject.SetActive (true);
			}
        }
        // Shows one entry under the popup's ninth child, picked by LastCharacterId and then
        // characterID; onCrossClick hides the same entry.
        PopUp.transform.GetChild(0).transform.GetChild(8).transform.GetChild(GameManager.Instance.LastCharacterId).transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
    }


	/// <summary>
	/// Sets isFirstTime, so the next map load positions itself by NextLevel, clears isExpert and
	/// loads the scene named after the passed object.
	/// </summary>
	public void onInternClick(GameObject Level)
	{
        
		GameManager.Instance.isFirstTime = true;
		GameManager.Instance.isExpert = false;
		Application.LoadLevel (Level.name);
	}

	/// <summary>
	/// Expert play costs two lives, taken from the saved "UserLife" before the scene loads. With
	/// fewer than two lives, the level popup is closed through onCrossClick and the life popup is
	/// shown instead.
	/// </summary>
	public void onExpertClick(GameObject Level)
	{
        
        if (PlayerPrefs.GetInt("UserLife") >= 2)
        {
            GameManager.Instance.isFirstTime = true;
            PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") - 2);
            GameManager.Instance.isExpert = true;
            Application.LoadLevel(Level.name);
        }
        else
        {
            onCrossClick();
            LifePopUp.SetActive(true);
        }
	}
    /// <summary>
    /// Buys lives. The clicked object's name is parsed as the coin price, so it must be a whole
    /// number or int.Parse throws. Six prices grant lives: 25 gives 1, 50 gives 2, 125 gives 5, 150
    /// gives 7, 200 gives 10 and 350 gives 20.
    /// </summary>
    IEnumerator onLifeClick(GameObject Life)
    {
        int coins = int.Parse(Life.name);
        Debug.Log(coins);
        if (PlayerPrefs.GetInt("TotalCoins") >= coins)
        {
            // Store's fifth child is the purchase banner. Its text shows the lives gained, and it
            // stays up for about 2.5 seconds.
            GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(true);
            
            LifePopUp.SetActive(false);
            if (coins == 25)
            {
                GameObject.Find("Store").transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+1";
                PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") + 1);
                yield return new WaitForSeconds(2.5f);

                // The price is added to the pending total. A new SubtractCoins chain starts only
                // when the total equals this price, which means no chain was running. Buying 50
                // with nothing pending starts a chain; buying 25 while 20 are still pending makes
                // 45, and the running chain drains it.
                coinsToSubtract += coins;
                if (coinsToSubtract == coins) SubtractCoins();
                LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();
                GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
            }
            else if(coins == 50)
            {
                GameObject.Find("Store").transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+2";
                yield return new WaitForSeconds(2.5f);
                PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") + 2);
                coinsToSubtract += coins;
                if (coinsToSubtract == coins) SubtractCoins();
                LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();
                GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
            }
            else if (coins == 125)
            {
                GameObject.Find("Store").transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+5";
                yield return new WaitForSeconds(2.5f);
                PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") + 5);
                coinsToSubtract += coins;
                if (coinsToSubtract == coins) SubtractCoins();
                LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();
                GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
            }
            else if (coins == 150)
            {
                GameObject.Find("Store").transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+7";
                yield return new WaitForSeconds(2.5f);
                PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") + 7);
                coinsToSubtract += coins;
                if (coinsToSubtract == coins) SubtractCoins();
                LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();
                GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
            }
            else if (coins == 200)
            {
                GameObject.Find("Store").transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+10";
                yield return new WaitForSeconds(2.5f);
                PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") + 10);
                coinsToSubtract += coins;
                if (coinsToSubtract == coins) SubtractCoins();
                LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();
                GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
            }
            else if (coins == 350)
            {
                GameObject.Find("Store").transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "+20";
                yield return new WaitForSeconds(2.5f);
                PlayerPrefs.SetInt("UserLife", PlayerPrefs.GetInt("UserLife") + 20);
                coinsToSubtract += coins;
                if (coinsToSubtract == coins) SubtractCoins();
                LifeBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("UserLife").ToString();
                GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
            }
            
            
            
            
            
        }
        else
        {
            // When coins are short, the life popup is swapped for the LifeCoins panel, which
            // onCoinsClick hides again.
            LifeCoins.SetActive(true);
            LifePopUp.SetActive(false);
        }




    }

    /// <summary>
    /// Removes one coin per call, saving and showing the new total, and calls itself again every
    /// 0.01 seconds until coinsToSubtract reaches zero. A 350-coin purchase therefore counts down
    /// over about 3.5 seconds. It expects coinsToSubtract to be positive on entry.
    /// </summary>
    public void SubtractCoins()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 1);
        CoinsBar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

        if (--coinsToSubtract == 0)
        {
            // Hides the purchase banner when the countdown ends.
            GameObject.Find("Store").transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            Invoke("SubtractCoins", 0.01f);
        }
    }

    /// <summary>
    /// Performs the same walk as LevelClick, but for the upper ten children, 10 to 19. Only the
    /// stored choice differs: LastCharacterId is the index minus ten and characterID is 1, so level
    /// 13 selects entry 3 and then its second child under the popup's ninth child.
    /// </summary>
    IEnumerator UpperLevelClick(GameObject Level)
    {

        Pointer.GetComponent<Animator>().enabled = false;
        Pointer.transform.localScale = new Vector3(1f, 1f, 1f);

        My_Scroller.GetComponent<tk2dUIScrollableArea>().enabled = false;
        // Only children 10 to 19 are searched, so a lower level's name is never matched here.
        for (int a = 10; a <= 19; a++)
        {
            if (Levels.transform.GetChild(a).gameObject.name == Level.name)
            {
                CurPos = a;
            }
        }
        // The same range Start unlocked, 0 to LevelId, is disabled during the walk.
        for (int b = 0; b <= LevelId; b++)
        {
            Blue.transform.GetChild(b).gameObject.GetComponent<tk2dButton>().enabled = false;
            Levels.transform.GetChild(b).gameObject.GetComponent<tk2dButton>().enabled = false;
        }
        if (GameManager.Instance.isFirstTime == false)
        {

            if (CurPos < LevelId)
            {
                for (int i = LevelId; i >= CurPos; i--)
                {
                    iTween.MoveTo(Pointer, iTween.Hash("x", Levels.transform.GetChild(i).transform.position.x - 0.05f, "y", Levels.transform.GetChild(i).transform.position.y + 0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else if (CurPos > LevelId)
            {
                for (int i = LevelId; i <= CurPos; i++)
                {
                    iTween.MoveTo(Pointer, iTween.Hash("x", Levels.transform.GetChild(i).transform.position.x - 0.05, "y", Levels.transform.GetChild(i).transform.position.y + 0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }
        else
        {
            if (CurPos < GameManager.Instance.NextLevel)
            {
                for (int i = GameManager.Instance.NextLevel; i >= CurPos; i--)
                {
                    iTween.MoveTo(Pointer, iTween.Hash("x", Levels.transform.GetChild(i).transform.position.x - 0.05f, "y", Levels.transform.GetChild(i).transform.position.y + 0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else if (CurPos > GameManager.Instance.NextLevel)
            {
                for (int i = GameManager.Instance.NextLevel; i <= CurPos; i++)
                {
                    iTween.MoveTo(Pointer, iTween.Hash("x", Levels.transform.GetChild(i).transform.position.x - 0.05, "y", Levels.transform.GetChild(i).transform.position.y + 0.4, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }


        Internbtn.name = Level.name;
        Expertbtn.name = Level.name;

        for (int z = 10; z <= 19; z++)
        {
            if (Levels.transform.GetChild(z).gameObject.name == Level.name)
            {
                GameManager.Instance.LastCharacterId = z - 10;
                GameManager.Instance.CurrentLevel = z;
                GameManager.Instance.NextLevel = z;
                GameManager.Instance.characterID = 1;
                PopUp.SetActive(true);
                PopUp.transform.GetChild(0).transform.GetChild(2).transform.GetChild(z).gameObject.SetActive(true);
            }
        }
        PopUp.transform.GetChild(0).transform.GetChild(8).transform.GetChild(GameManager.Instance.LastCharacterId).transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
    }



    /// <summary>
    /// Closes the level popup. Zero scale on its first child marks it closed for the home, life and
    /// coin buttons, and isFirstTime is set as well.
    /// </summary>
    public void onCrossClick()
    {
        GameManager.Instance.isFirstTime = true;
        PopUp.SetActive(false);
        PopUp.transform.GetChild(0).transform.localScale = new Vector3(0f, 0f, 0f);
            // Restores the map state Start built for indices 0 to LevelId. It also enables the
            // Blue buttons, hides each popup level entry and the selected character entry, and
            // then turns the pointer animation and scrolling back on.
            for (int a = 0; a <= LevelId; a++)
            {
                if(a < LevelId)
                {
                    Blue.transform.GetChild(a).gameObject.SetActive(true);
                    Levels.transform.GetChild(a).gameObject.SetActive(false);
                }
                else
                {
                    Levels.transform.GetChild(a).gameObject.SetActive(true);
                }
            
                PopUp.transform.GetChild(0).transform.GetChild(8).transform.GetChild(GameManager.Instance.LastCharacterId).transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
                PopUp.transform.GetChild(0).transform.GetChild(2).transform.GetChild(a).gameObject.SetActive(false);
                Levels.transform.GetChild(a).GetComponent<tk2dButton>().enabled = true;
                Blue.transform.GetChild(a).GetComponent<tk2dButton>().enabled = true;
                Locks.transform.GetChild(a).gameObject.SetActive(false);
            
                
                Pointer.GetComponent<Animator>().enabled = true;
                My_Scroller.GetComponent<tk2dUIScrollableArea>().enabled = true;
            }
    }

    /// <summary>
    /// The life popup, the coin offer and the home button all respond only while the level popup's
    /// panel has zero x scale.
    /// </summary>
    public void onLifeButtonClick()
    {
        if (PopUp.transform.GetChild(0).transform.localScale.x == 0f)
        {
            LifePopUp.SetActive(true);
        }
    }

    public void onCoinsClick()
    {
        // LifeCoins, opened when coins run short during a life purchase, is hidden before the coin
        // panel is shown.
        LifeCoins.SetActive(false);
        if (PopUp.transform.GetChild(0).transform.localScale.x == 0f)
        {
            // Moves the EarnCoin object to the origin at z -2.99 and shows its first child.
            GameObject.Find("EarnCoin").transform.position = new Vector3(0, 0, -2.99f);
            GameObject.Find("EarnCoin").transform.GetChild(0).gameObject.SetActive(true);
        }
    }


    public void onHomeClick()
    {
        
        if (PopUp.transform.GetChild(0).transform.localScale.x == 0f)
        {
            // Loads scene index 0 from the build settings.
            Application.LoadLevel(0);
        }
    }
	/// <summary>
	/// Hides the life popup without changing lives or coins.
	/// </summary>
	public void onLifeHideClick()
	{
		LifePopUp.SetActive (false);
	}
    void Update()
    {
	
	}
}

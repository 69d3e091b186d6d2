/*
 * Holds game-wide state in a lazily created singleton that isn't a MonoBehaviour, so its fields
 * survive scene loads for as long as the app runs. It also credits coin purchases by adding to the
 * TotalCoins integer in PlayerPrefs.
 */
using UnityEngine;

// this is the game manager (singleton) to manage some kind of the game.
public class GameManager {

    private static GameManager instance;
    public int point = 0;
	public int characterID;
	public int ToolCounter;
	public int BoneCount;
	public int SurgeryId;
	public int CurrentLevel;
	public int NextLevel;
	public int LastCharacterId;
	public bool Cotton;
	public bool showAd;
	public bool isMute;
	public bool isScene = false;
	public bool isInjectionComplete;
	public bool isInjection;
	public bool isXrayDone;
    public bool isFirstTime = false;
    public bool isExpert = false;
    public bool isFromLast = false;
    private GameManager() { }

    public static GameManager Instance {
        get 
        {
            // Make sure only this class create just only one time
            if(instance == null)
            {
                instance = new GameManager();
            }
            // Return a global variable
            return instance;
        }
    }
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so the first purchase starts from zero. This
	/// method also moves the scene object named EarnCoin to x 7.5 and hides its first child, so an
	/// active object with that name must exist.
	/// </summary>
	public void Bought100Coins(){
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+100);
		GameObject.Find ("EarnCoin").transform.position = new Vector3 (7.5F, 0f, 0f);
		GameObject.Find ("EarnCoin").transform.GetChild (0).gameObject.SetActive (false);
	}
	public void Bought300Coins(){
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+300);

	}
	public void Bought500Coins(){
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+500);

	}
	public void Bought1000Coins(){
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+1000);
		
	}
	public void Bought1500Coins(){
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+1500);
		
	}
	public void Bought2000Coins(){
		PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+2000);
		
	}

}

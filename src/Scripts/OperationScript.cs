/*
 * Scene controller for one step. At start it logs an analytics event chosen by characterID and
 * turns on the dropper wound and tissue dirt. Its buttons move one scene back or forward in build
 * order.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class OperationScript : MonoBehaviour
{
	public AudioClip[] dirtSounds;
	public AudioSource dirtSource;
    public GameObject TissueDirt, DroperWound, CreameWound, Germs;
	void Start ()
	{
	// characterID 0 logs the first event name; any other value logs the second.
	if(GameManager.Instance.characterID == 0)
	{
		Analytics.CustomEvent("Level_2_5_2");
	}
	else
	{
		Analytics.CustomEvent("Level_2_15_2");
	}
        DroperWound.SetActive (true);
        TissueDirt.SetActive(true);
	}


	public void onNextClick()
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel-1);
	}

	void Update ()
	{
	
	}
}

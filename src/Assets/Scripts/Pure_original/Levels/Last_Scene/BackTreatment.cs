/*
 * Drives the treatment step. Start logs a per-character analytics event and sets isScene, and Back
 * and Next move by build index. Each cap tap hides its cap and switches on the Animator and
 * BoxCollider of the tool it covers.
 */
using UnityEngine;
public class BackTreatment : MonoBehaviour
{

		public GameObject BottleCap;
		public GameObject InjectionBottleCap;
		public GameObject Plucker;
		public GameObject Injection;
	// Use this for initialization
	void Start ()
	{
		if(GameManager.Instance.characterID==0)
				UnityEngine.Analytics.Analytics.CustomEvent("Level_2_9_2");
		else
			UnityEngine.Analytics.Analytics.CustomEvent("Level_2_19_2");

		GameManager.Instance.isScene = true;	
	}
	
	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel - 1);     
	}

	public void onNextClick()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void OnBottleCapClick()
		{
			this.BottleCap.SetActive(false);
			// Enabling the collider makes the Plucker clickable, so it can only be used once its
			// cap is off.
			Plucker.GetComponent<Animator>().enabled = true;
			Plucker.GetComponent<BoxCollider>().enabled = true;
		}

	public void OnInjectionBottleCapClick()
		{
			InjectionBottleCap.SetActive(false);
			Injection.GetComponent<Animator>().enabled = true;
			Injection.GetComponent<BoxCollider>().enabled = true;
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}

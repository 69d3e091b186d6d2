/*
 * Skin-shaving step. Start logs a per-character analytics event. The machine button lowers
 * Machine, grows its first child to full y scale and flattens Skin over 1.5 s, with the machine's
 * audio on. The grow tween's callback ShowScissor turns the audio off and slides the Scissor in.
 * NextScene and PreviousScene reset ToolCounter before loading.
 */
using UnityEngine;

public class SGSkinCutting : MonoBehaviour 
{

	public GameObject Machine;
	public GameObject Skin;
	public GameObject pointer;
	public GameObject Scissor;


	// Use this for initialization
	void Start ()
	{
		if(GameManager.Instance.characterID==0)
				UnityEngine.Analytics.Analytics.CustomEvent("Level_2_10_1");
		else
			UnityEngine.Analytics.Analytics.CustomEvent("Level_2_20_1");
		

	}

	

	public void onMachinButton()
		{
			pointer.SetActive(false);
			Machine.GetComponent<AudioSource>().enabled=true;
			iTween.MoveTo(Machine,iTween.Hash("y",-0.82f,"time",1.5f,"easetype",iTween.EaseType.linear));
			// Only this tween carries the callback. All three tweens last 1.5 s, so they finish
			// together.
			iTween.ScaleTo(Machine.transform.GetChild(0).gameObject,iTween.Hash("y",1f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ShowScissor"));
			iTween.ScaleTo(Skin,iTween.Hash("y",0f,"time",1.5f,"easetype",iTween.EaseType.linear));	
			
		}
	
		public void ShowScissor()
		{
			Machine.GetComponent<AudioSource>().enabled=false;
			Scissor.SetActive(true);
			iTween.MoveTo(Scissor,iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}

	public void NextScene()
	{
		// ToolCounter is zeroed so the next scene starts counting tools from 0.
		GameManager.Instance.ToolCounter=0;
		// Both branches load the same "SkinPressed" scene, so characterID does not change the
		// result.
		if(GameManager.Instance.characterID==0 || GameManager.Instance.characterID==2)
			Application.LoadLevel("SkinPressed");
		else
			Application.LoadLevel("SkinPressed");
	
	}

	public void PreviousScene()
	{
		GameManager.Instance.ToolCounter=0;
			Application.LoadLevel("LevelSelection");
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}

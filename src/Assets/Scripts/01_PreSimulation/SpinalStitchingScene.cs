/*
 * Retractor step and scene navigation. Start puts the pointer on Retracter1 and clears
 * GameManager.isScene. Retracter1's click slides it out, and its completion enables Retracter2.
 * Retracter2's click slides it out, brings Background to x 0 and starts the wound animation and
 * sound. ShowWound2 then drops Pin in and shows Wound2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SpinalStitchingScene : MonoBehaviour {

	public GameObject Retracter1;
	public GameObject Retracter2;
	public GameObject pointer;
	public GameObject Background;
	public GameObject woundanim;
	public GameObject Wound2;
	public GameObject Pin;

	// Use this for initialization
	void Start () {
	
		pointer.transform.position=Retracter1.transform.position;
		pointer.SetActive(true);
		GameManager.Instance.isScene = false;

	}

	public void onbackbuttonclick()
	{
		Application.LoadLevel("LevelSelection");
	}

	public void onnextbuttonclick()
	{
		Application.LoadLevel("SmilyFace");
	}

	public  void OnRetracter1Click()
	{
		iTween.MoveTo(Retracter1,iTween.Hash("x",6f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenRetracter2Button"));
		pointer.SetActive(false);
	}

	public  void  OpenRetracter2Button()
	{
		// Retracter2 becomes clickable only after Retracter1's tween ends, which keeps the two in
		// order.
		Retracter2.GetComponent<tk2dButton>().enabled=true;
		pointer.transform.position=Retracter2.transform.position;
		pointer.SetActive(true);
	}

	public  void OnRetracter2Click()
	{
		iTween.MoveTo(Retracter2,iTween.Hash("x",-6f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Background,iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ShowWound2"));
		woundanim.SetActive(true);
		woundanim.GetComponent<Animator>().enabled=true;
		woundanim.GetComponent<AudioSource>().enabled=true;
		pointer.SetActive(false);
	}

	public void ShowWound2()
	{
		pointer.SetActive(false);
		iTween.MoveTo (Pin, iTween.Hash ("y", -4f, "time", 0.3f));
		Wound2.SetActive(true);
		// Wound2 is shown still, with its Animator off.
		Wound2.GetComponent<Animator>().enabled=false;
		
	}

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Controls a scene in which two retractors are removed by button presses in order, after which the
 * wound animation plays and progress is saved on Next. Start logs an analytics event and shows
 * pointer beside Retracter1. Clicking Retracter1 slides it away, and when that tween ends,
 * OpenRetracter2Button enables Retracter2's button and moves pointer to it. Clicking Retracter2
 * slides it away, brings Pin in, and starts woundanim's Animator and audio.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class ElbowStitchingScene : MonoBehaviour
{
    public GameObject Retracter1;
    public GameObject Loading;
    public GameObject Retracter2;
    public GameObject pointer;
    public GameObject woundanim;
    public GameObject Pin;
    public GameObject Clock;
    void Start()
    {
        if (GameManager.Instance.characterID == 0)
        {
            Analytics.CustomEvent("Level_2_2_4");
        }
        else
        {
            Analytics.CustomEvent("Level_2_12_4");
        }
        pointer.transform.position = new Vector3(Retracter1.transform.position.x + 0.2f, Retracter1.transform.position.y, 0);
        pointer.SetActive(true);
    }

    //Next Button Click
    public void onNextClick(GameObject MyButton)
    {
        // Disabling the button first keeps repeated taps from saving twice and advancing NextLevel
        // twice.
        MyButton.GetComponent<tk2dButton>().enabled = false;
        if (GameManager.Instance.characterID == 0)
        {
            // The stored GameLevel only rises: a value already at or above 2 (or 12 for other
            // characters) is kept.
            if (PlayerPrefs.GetInt("GameLevel") < 2)
            {
                PlayerPrefs.SetInt("GameLevel", 2);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("GameLevel") < 12)
            {
                PlayerPrefs.SetInt("GameLevel", 12);
            }
        }
        GameManager.Instance.NextLevel = GameManager.Instance.NextLevel + 1;
		Application.LoadLevel("Last");
    }

    //----Back Button Click----
    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }
    public void OnRetracter1Click()
    {

        // The tween's completion, not this click, enables the second retractor's button.
        iTween.MoveTo(Retracter1, iTween.Hash("y", 9f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenRetracter2Button"));
        pointer.SetActive(false);
    }

    public void OpenRetracter2Button()
    {
        Retracter2.GetComponent<tk2dButton>().enabled = true;
        pointer.transform.position = new Vector3(Retracter2.transform.position.x - 0.2f, Retracter2.transform.position.y, 0);
        pointer.SetActive(true);
    }

    public void OnRetracter2Click()
    {

        iTween.MoveTo(Retracter2, iTween.Hash("y", -9f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Pin, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        woundanim.GetComponent<Animator>().enabled = true;
        woundanim.GetComponent<AudioSource>().enabled = true;
        pointer.SetActive(false);
    }

    void Update()
    {

    }
	
}

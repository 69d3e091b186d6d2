/*
 * Sends one analytics event at scene start, choosing its name from GameManager's characterID (0 or
 * any other value), and offers next and back handlers that load the neighbouring scene by build
 * index.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class ElbowSkinCutting : MonoBehaviour
{

    public GameObject Loading;
    public GameObject Clock;
    void Start()
    {
        if (GameManager.Instance.characterID == 0)
        {
            Analytics.CustomEvent("Level_2_2_2");
        }
        else
        {
            Analytics.CustomEvent("Level_2_12_2");
        }
    }

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    void Update()
    {

    }


	
}

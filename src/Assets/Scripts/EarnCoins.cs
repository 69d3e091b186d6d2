/*
 * Holds UI button handlers: the coins button hides the object named "BuyCoins", moves "EarnCoin"
 * to (0, 0, -2.99) and activates its first child, and the cross hides this object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EarnCoins : MonoBehaviour
{

    void Start()
    {
        
    }
    public void onVideoClick()
    {
    }
    public void onCoinsClick()
    {
        // GameObject.Find returns only active objects, so both named objects must be active when
        // this runs.
        GameObject.Find("BuyCoins").gameObject.SetActive(false);
        GameObject.Find("EarnCoin").transform.position = new Vector3(0f, 0f, -2.99f);
        GameObject.Find("EarnCoin").transform.GetChild(0).gameObject.SetActive(true);
    }
    public void onCrossClick()
    {
        this.gameObject.SetActive(false);
    }
    void Update()
    {
        
    }
}

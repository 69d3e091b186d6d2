using UnityEngine;

public class FadeinOut : MonoBehaviour {
	bool isFadeOut;
	bool isFadein=  true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isFadein == true) {

			gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,gameObject.GetComponent<tk2dSprite>().color.a-0.01f);
			if(gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
			{
				isFadein = false;
				isFadeOut = true;
			}

		}
		if (isFadeOut == true) {
			
			gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,gameObject.GetComponent<tk2dSprite>().color.a+0.01f);
			if(gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
			{
				isFadein = true;
				isFadeOut = false;
			}
		
		}

	}
}

/*
 * Turns a click on this object into a hand-off. It plays its own audio, makes the picker object
 * clickable, hides itself and starts the picker pulsing.
 */
using UnityEngine;

public class BottelCapScript : MonoBehaviour
{
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public GameObject Picker;
    public GameObject PickerGameObject;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        PickerGameObject.GetComponent<BoxCollider>().enabled = true;
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.SetActive(false);
        // Scales Picker toward 0.9 on x and y over half a second, then back, repeating
        // indefinitely. The z scale is left unchanged.
        iTween.ScaleTo(Picker, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        
      }


}

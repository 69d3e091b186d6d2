/*
 * Applies a tube to three wounds in a fixed order. The player drags the tube onto the one wound
 * whose BoxCollider is enabled. A hit snaps the tube into place, starts fading that wound in
 * Update and schedules an OnComplete method 1.5 seconds later. OnComplete1 and OnComplete2 hide
 * the treated wound, arm the next one, move TubePointer onto it and send the tube home.
 * OnComplete3 instead retires the tube and shows the end-of-task objects, and IsDone and
 * isDragging lock input while a wound is being treated.
 */
using UnityEngine;

public class TubeDrag : MonoBehaviour {

    public GameObject StarParticles;
	public GameObject BaloonParticles;
	public GameObject NextButton;
    public GameObject TubePointer;
    public GameObject Pbar;
    public GameObject WoundAfter1;
    public GameObject WoundAfter2;
    public GameObject WoundAfter3;
    public GameObject Clock;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    /// <summary>
    /// Fade flags read by Update; each is set on a hit and cleared by the matching OnComplete
    /// method.
    /// </summary>
    private bool isFading1=false;
    private bool isFading2 = false;
    private bool isFading3 = false;
    private bool IsDone=false;
    private bool isDragging=false;
	// Use this for initialization
	void Start () {
       // Only the first wound starts armed; OnComplete1 and OnComplete2 enable the next one in
       // turn.
       WoundAfter1.GetComponent<BoxCollider>().enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
        // Alpha drops 0.005 per frame, so the fade speed follows the frame rate. At 60 frames per
        // second, the 1.5 s wait takes about 0.45 off the alpha before the wound is hidden.
        if (isFading1 == true)
            WoundAfter1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, WoundAfter1.GetComponent<tk2dSprite>().color.a - 0.005f);
        if (isFading2 == true)
            WoundAfter2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, WoundAfter2.GetComponent<tk2dSprite>().color.a - 0.005f);
        if (isFading3 == true)
            WoundAfter3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, WoundAfter3.GetComponent<tk2dSprite>().color.a - 0.005f);
	}
    void OnMouseDown()
    {
        // Presses are ignored while a wound is being treated.
        if(IsDone==false)
        {
            TubePointer.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        // Tilts the tube 52.6 degrees around z while it is held; releases and the OnComplete
        // methods rotate it back to 0.
        iTween.RotateTo(gameObject, iTween.Hash("z", 52.6f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }

    void OnMouseUp()
    {
        // IsDone is true during treatment, so a release at that point leaves the tube snapped on
        // the wound until OnComplete runs.
        if (IsDone == false)
        {
            TubePointer.SetActive(false);
            Pbar.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));
            // Home spot, shared with OnComplete1 and OnComplete2.
            gameObject.transform.position = new Vector3(2.171205f, -3.62f, 0f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        // isDragging freezes the tube from a hit until its OnComplete method runs.
        if (isDragging == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // On a hit with wound 1, the tube snaps to a fixed spot on it, shows child 0, locks input
        // and starts the fade. The collider check keeps any wound from being treated twice.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfter1.GetComponent<BoxCollider>().bounds) && (WoundAfter1.GetComponent<BoxCollider>().enabled == true)) {
            gameObject.GetComponent<AudioSource>().enabled=true;
            TubePointer.SetActive(false);
            isFading1 = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(1.1f, -0.67f , 0f);
            IsDone = true;
            isDragging = true;
            Invoke("OnComplete1", 1.5f);
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfter2.GetComponent<BoxCollider>().bounds) && (WoundAfter2.GetComponent<BoxCollider>().enabled == true)) {
            gameObject.GetComponent<AudioSource>().enabled=true;
            TubePointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            isFading2 = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(-0.87f, 1.77f , 0f);
            Invoke("OnComplete2", 1.5f);
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfter3.GetComponent<BoxCollider>().bounds) && (WoundAfter3.GetComponent<BoxCollider>().enabled == true)) {
            gameObject.GetComponent<AudioSource>().enabled=true;
            TubePointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            isFading3 = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(-0.69f, -1.64f , 0f);
			Invoke ("OnComplete3",1.5f);
        }
    }
    /// <summary>
    /// Hands over from wound 1 to wound 2. TubePointer moves onto wound 2, the colliders swap so
    /// only wound 2 accepts the tube, and the tube goes home with input unlocked.
    /// </summary>
    public void OnComplete1()
    {
        gameObject.GetComponent<AudioSource>().enabled=false;
        TubePointer.transform.position = new Vector3(WoundAfter2.transform.position.x, WoundAfter2.transform.position.y, WoundAfter2.transform.position.z);
        IsDone = false;
        isDragging = false;
        WoundAfter1.GetComponent<BoxCollider>().enabled = false;
        WoundAfter2.GetComponent<BoxCollider>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(2.171205f, -3.62f, 0f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));
        WoundAfter1.SetActive(false);
        // Cleared after hiding, so Update stops changing the hidden sprite.
        isFading1 = false;
        gameObject.GetComponent<ScaleTo>().enabled = true;
    }
    /// <summary>
    /// Same handover as OnComplete1, from wound 2 to wound 3.
    /// </summary>
    public void OnComplete2()
    {
        gameObject.GetComponent<AudioSource>().enabled=false;
        TubePointer.transform.position = new Vector3( WoundAfter3.transform.position.x, WoundAfter3.transform.position.y, WoundAfter3.transform.position.z);
        IsDone = false;
        isDragging = false;
        WoundAfter2.GetComponent<BoxCollider>().enabled = false;
        WoundAfter3.GetComponent<BoxCollider>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(2.171205f, -3.62f, 0f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));
        WoundAfter2.SetActive(false);
        isFading2 = false;
        gameObject.GetComponent<ScaleTo>().enabled = true;
    }
    /// <summary>
    /// For the last wound, the method clears the locks and resets the tube's scale and rotation.
    /// The tube then deactivates itself instead of going home, Clock is hidden, and StarParticles,
    /// NextButton and BaloonParticles appear.
    /// </summary>
    public void OnComplete3()
    {
        gameObject.GetComponent<AudioSource>().enabled=false;
        IsDone = false;
        isDragging = false;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));
        WoundAfter3.GetComponent<BoxCollider>().enabled = false;
        WoundAfter3.SetActive(false);
        isFading3 = false;
        Clock.SetActive(false);
		StarParticles.SetActive(true);
		gameObject.SetActive (false);
        NextButton.SetActive(true);
        BaloonParticles.SetActive(true);
    }
}

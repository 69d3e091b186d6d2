/*
 * Runs a three-step swab task with one draggable object. The player drags it onto Cotton to pick
 * up a swab, onto Bottel to dip it, and then rubs it over CottonEffect until a progress bar fills.
 * Each step arms the next by enabling the next target's BoxCollider. The dip hands over to
 * AfterDip through a three-second Invoke that sets IsDone. isCleaning chooses whether rubbing
 * fades CottonEffect out or in; finishing shows star particles, retires this object and, if
 * assigned, brings PerfumeBottel in.
 */
using UnityEngine;

public class PickerDrag : MonoBehaviour {

    public GameObject StarParticles;
    public GameObject DetolPoint;
    public GameObject PerfumeBottel;
    public GameObject Pbar;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public  GameObject Cotton;
    public  GameObject Bottel;
	public GameObject CottonEffect;
	public GameObject HandPointer;
    /// <summary>
    /// Chooses the rub mode: true fades CottonEffect out, false fades it in. Together with
    /// isInjection it also picks PerfumeBottel's target.
    /// </summary>
    public bool isCleaning=false;
    public bool isInjection=false;
    /// <summary>
    /// Set once the dip starts, so a release during the dip does not re-enable ScaleTo while the
    /// Animator is running.
    /// </summary>
    private bool isScale=false;
    /// <summary>
    /// Set by AfterDip; after that, presses show the progress bar and releases park the object at
    /// the post-dip rest spot.
    /// </summary>
    private bool IsDone = false;
    private bool isDragging=false;
	// Use this for initialization
	void Start () {

        // The bar's child 0 starts with zero height, and OnMouseDrag adds 0.01 to its y scale for
        // each rubbing frame.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnMouseDown()
    {
        if (IsDone == true)
        {
            Pbar.SetActive(true);
        }
        iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        // Starts Cotton pulsing between its current scale and 0.9 on a ping-pong loop each time
        // the object is pressed.
        iTween.ScaleTo(Cotton, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        if (IsDone == false)
        {
            // Before the dip, a release sends the object back to its start spot; once the dip has
            // begun, isScale keeps ScaleTo switched off.
            gameObject.transform.position = new Vector3(2.59f, -3.13f);
            if (isScale == false)
            {
                gameObject.GetComponent<ScaleTo>().enabled = true;
            }
            iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        }
        if (IsDone == true)
        {
            iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            // This is the same spot AfterDip uses, so after the dip every release parks the object
            // there and hides the bar until the next press.
            gameObject.transform.position = new Vector3(2.57f, -3.27f);
            Pbar.SetActive(false);
            DetolPoint.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        if (isDragging == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // Step 1 runs only while Cotton's collider is on, so it happens once. It swaps child 0 for
        // child 1, arms Bottel and shows HandPointer.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds) && (Cotton.GetComponent<BoxCollider>().enabled == true))
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            Cotton.GetComponent<BoxCollider>().enabled = false;
            Cotton.SetActive(false);
            Bottel.GetComponent<BoxCollider>().enabled = true;
            HandPointer.SetActive(true);
        }
        // Step 2 disables Bottel's collider first, so later drag frames cannot schedule AfterDip
        // again during its three-second delay.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottel.GetComponent<BoxCollider>().bounds) && (Bottel.GetComponent<BoxCollider>().enabled == true))
        {
            HandPointer.SetActive(false);
            Bottel.GetComponent<BoxCollider>().enabled = false;
            isScale = true;
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<ScaleTo>().enabled = false;
            Invoke("AfterDip", 3);
        }
        // Step 3 runs on every drag frame in which the object overlaps CottonEffect, so progress
        // depends on frames spent rubbing, not on distance moved.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds) && (CottonEffect.GetComponent<BoxCollider>().enabled == true))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            DetolPoint.SetActive(false);
			Debug.Log ("HIII");
            if (isCleaning == true)
            {

                // Fade-out mode: alpha drops 0.01 and the bar grows 0.01 per frame, and the color
                // is rebuilt as white with the new alpha. Starting from alpha 1 this takes about
                // 100 overlapping frames, and the frame after that takes the finish branch.
                if (CottonEffect.GetComponent<tk2dSprite>().color.a >0)
                {
                    CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, (CottonEffect.GetComponent<tk2dSprite>().color.a - 0.01f));
                    Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
                }
                else
                {
                    StarParticles.SetActive(true);
                    gameObject.SetActive(false);
                    Pbar.SetActive(false);
                    CottonEffect.SetActive(false);
                    // PerfumeBottel is optional. In this branch isCleaning is true, so the bottle
                    // moves to (2.49, -2.89) unless isInjection is set, which sends it to (2.27,
                    // -3.25).
                    if (PerfumeBottel != null)
                    {
                        PerfumeBottel.SetActive(true);
                        if (isInjection == false)
                        {
                            if (isCleaning == true) { iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 2.49f, "y", -2.89f, "time", 0.7f, "easetype", iTween.EaseType.linear)); }
                            else
                            { iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 2.27f, "y", -3.25f, "time", 0.7f, "easetype", iTween.EaseType.linear)); }
                        }
                        else
                        {
                            iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 2.27f, "y", -3.25f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                        }
                        gameObject.GetComponent<AudioSource>().enabled = false;
                    }
                    else
                    {
                        
                    }
                }
            }
            else
            {

                
                // Fade-in mode: alpha and bar height each rise by 0.01 per frame.
                CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
                // Finishes once the bar height plus 0.01 floors to 1, which means a height of
                // about 0.99. Starting from 0, that is roughly the 99th frame, give or take one
                // because of float rounding.
                if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.01f)==1)
                {
                    StarParticles.SetActive(true);
                    gameObject.SetActive(false);
                    Pbar.SetActive(false);
                    CottonEffect.SetActive(false);
                    // Here isCleaning is false, so every path sends PerfumeBottel to (2.27,
                    // -3.25).
                    if (PerfumeBottel != null)
                    {
                        PerfumeBottel.SetActive(true);
                        if (isInjection == false)
                        {
                            if (isCleaning == true) { iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 2.49f, "y", -2.89f, "time", 0.7f, "easetype", iTween.EaseType.linear)); }
                            else
                            { iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 2.27f, "y", -3.25f, "time", 0.7f, "easetype", iTween.EaseType.linear)); }
                        }
                        else
                        {
                            iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 2.27f, "y", -3.25f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                        }
                        gameObject.GetComponent<AudioSource>().enabled = false;
                    }
                    else
                    {
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs from Invoke three seconds after the dip. It marks the dip done, stops the Animator,
    /// shows child 2, removes Cotton and Bottel, and arms CottonEffect so step 3 can begin.
    /// </summary>
    public void AfterDip()
    {
        IsDone = true;
        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(2).gameObject.SetActive(true);
        Cotton.SetActive(false);
        Bottel.SetActive(false);
        Bottel.GetComponent<BoxCollider>().enabled = false;
        // A time of 0 makes the z rotation reset immediately, undoing any rotation the Animator
        // left behind.
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.57f, -3.27f);
        gameObject.GetComponent<ScaleTo>().enabled = true;
        Pbar.SetActive(true);
        DetolPoint.SetActive(true);
        CottonEffect.GetComponent<BoxCollider>().enabled = true;
    }
}

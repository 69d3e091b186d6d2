/*
 * Runs a four-step drag task in which the player drags this object onto targets d1 to d4 in order.
 * Each hit plays audio, snaps the object to a fixed spot and starts fading that target, and 1.5 s
 * later the matching OnComplete runs. That OnComplete disarms the finished target, arms the next,
 * hides the target and returns the object to rest. OnComplete4 instead switches this object off
 * and slides the Cleaner in. IsDone and isDragging lock input between the hit and its OnComplete.
 */
using UnityEngine;

public class TubeBoneScript : MonoBehaviour
{
    public GameObject StarParticles;

    public GameObject TubePointer;
    public GameObject Cleaner;

    public GameObject d1;
    public GameObject d2;
    public GameObject d3;
    public GameObject d4;

    Vector3 ScreenPoint;
    Vector3 Offset;

    bool isFading1;
    bool isFading2;
    bool isFading3;
    bool isFading4;

    bool IsDone;
    bool isDragging;

    // Start is called before the first frame update
    void Start()
    {
        // Only d1 is armed here; the d1-to-d4 order holds because each OnComplete enables the next
        // target's collider, with d2 to d4 starting disabled.
        d1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Each flagged target loses 0.01 alpha per frame, so the fade depends on frame rate. At 60
        // fps the 1.5 s wait is about 90 frames, taking alpha from 1 to about 0.1 before
        // OnComplete hides the target. RGB is forced to white each frame.
        if (isFading1)
        {
            d1.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d1.GetComponent<tk2dSprite>().color.a - 0.01f); 
           
        }

        if (isFading2)
        {
            d2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d2.GetComponent<tk2dSprite>().color.a - 0.01f);
        }

        if (isFading3)
        {
            d3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d3.GetComponent<tk2dSprite>().color.a - 0.01f);
        }

        if (isFading4)
        {
            d4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, d4.GetComponent<tk2dSprite>().color.a - 0.01f);

        }

    }


    void OnMouseDown()
    {

        // Ignored while a hit is playing out, so a press cannot restart the grab pose
        // mid-animation.
        if (IsDone)
        {
            return;
        }

        TubePointer.SetActive(true);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z",52.6f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        // Offset from cursor to object, added back on each drag frame so the grab point stays
        // under the cursor.
        Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        this.gameObject.GetComponent<ScaleTo>().enabled = false;

    }

    void OnMouseUp()
    {
        if (IsDone)
        {
            return;
        }

        TubePointer.SetActive(false);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject,iTween.Hash("z",0f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        // A release without a hit snaps the object to the same rest spot the OnComplete methods
        // use.
        this.gameObject.transform.position = new Vector3(0.13f, -4.41f, 0);

        this.gameObject.GetComponent<ScaleTo>().enabled = true;
    }

    void OnMouseDrag()
    {

        if (isDragging)
        {
            return;
        }

        Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

            Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;

            transform.position = CurPosition;

          

            // The d1 hit flips the sprite, levels the rotation and shows child 1, all of which
            // OnComplete1 undoes; d2 to d4 show child 0 instead. The pointer is moved onto the
            // next target while hidden, so it appears there on the next press.
            if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(d1.GetComponent<BoxCollider>().bounds) && d1.GetComponent<BoxCollider>().enabled == true)
            {

            
                TubePointer.transform.position = d2.transform.position;
                TubePointer.SetActive(false);
            

                this.gameObject.GetComponent<AudioSource>().enabled = true;

            this.gameObject.GetComponent<tk2dSprite>().FlipX = true;

            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            isFading1 = true;

            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

            this.gameObject.transform.position = new Vector3(1.55f, -0.66f, 0);

                // Locks input until OnComplete1 runs. Invoke finds the method by this name string,
                // so renaming the method breaks the call.
                IsDone = true;
                isDragging = true;
                Invoke("OnComplete1", 1.5f);

            }


        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(d2.GetComponent<BoxCollider>().bounds) && d2.GetComponent<BoxCollider>().enabled == true)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.transform.position = d3.transform.position;
            TubePointer.SetActive(false);

            IsDone = true;
            isDragging = true;
            isFading2 = true;

            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);

            this.gameObject.transform.position = new Vector3(0.8412f, 1.0f, 0);

            Invoke("OnComplete2", 1.5f);
        }


        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(d3.GetComponent<BoxCollider>().bounds) && d3.GetComponent<BoxCollider>().enabled == true)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.transform.position = d4.transform.position;
            TubePointer.SetActive(false);

            IsDone = true;
            isDragging = true;
            isFading3 = true;

            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);

            this.gameObject.transform.position = new Vector3(-1.528f, -0.59f, 0);

            Invoke("OnComplete3", 1.5f);
        }


        // The last target leaves the pointer where it is, as no target follows.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(d4.GetComponent<BoxCollider>().bounds) && d4.GetComponent<BoxCollider>().enabled == true)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            isFading4 = true;
           
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            this.gameObject.transform.position = new Vector3(1.0212f, -2.82f, 0);

            Invoke("OnComplete4", 1.5f);
        }





    }

    /// <summary>
    /// Undoes the d1 pose (flip, child 1) and hands the turn to d2 by swapping collider states. The
    /// scale and rotate tweens bring back the rest pose after the snap.
    /// </summary>
    public void OnComplete1()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;

        this.gameObject.GetComponent<tk2dSprite>().FlipX = false;
        IsDone = false;
        isDragging = false;
        d1.GetComponent<BoxCollider>().enabled = false;

        d2.GetComponent<BoxCollider>().enabled = true;

        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);

        this.gameObject.transform.position = new Vector3(0.13f, -4.41f, 0);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        // Hiding d1 and clearing its flag ends the fade at whatever alpha it reached.
        d1.SetActive(false);
        isFading1 = false;
        this.gameObject.GetComponent<ScaleTo>().enabled = true;
    }

    /// <summary>
    /// Same reset as OnComplete1 for the d2 step, arming d3.
    /// </summary>
    public void OnComplete2()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;

        IsDone = false;
        isDragging = false;
        d2.GetComponent<BoxCollider>().enabled = false;

        d3.GetComponent<BoxCollider>().enabled = true;

        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        this.gameObject.transform.position = new Vector3(0.13f, -4.41f, 0);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        d2.SetActive(false);
        isFading2 = false;
        this.gameObject.GetComponent<ScaleTo>().enabled = true;
    }

    /// <summary>
    /// Same reset for the d3 step, arming d4.
    /// </summary>
    public void OnComplete3()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;

        IsDone = false;
        isDragging = false;
        d3.GetComponent<BoxCollider>().enabled = false;

        d4.GetComponent<BoxCollider>().enabled = true;

        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        this.gameObject.transform.position = new Vector3(0.13f, -4.41f, 0);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        d3.SetActive(false);
        isFading3 = false;
        this.gameObject.GetComponent<ScaleTo>().enabled = true;

    }

    /// <summary>
    /// Final step: no target is armed and the position is not reset, since the object is switched
    /// off below and the Cleaner slides to x 2.22.
    /// </summary>
    public void OnComplete4()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;

        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));


        d4.GetComponent<BoxCollider>().enabled = false;
        d4.SetActive(false);
        isFading4 = false;

        StarParticles.SetActive(true);

        this.gameObject.SetActive(false);
        Cleaner.SetActive(true);
        iTween.MoveTo(Cleaner, iTween.Hash("x", 2.22f, "time", 0.7f, "easetype", iTween.EaseType.linear));

    }
}

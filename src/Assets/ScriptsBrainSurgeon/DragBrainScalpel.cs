/*
 * Drags a scalpel onto a Pointer hint and plays its Animator for 6.5 seconds while LineEffect
 * fades each frame. The scalpel then returns to rest and, half a second later, slides off screen
 * and is destroyed. Timers drive this flow: Invoke calls AnimComp after the hit, and AnimComp
 * invokes onComplete. MoveRight, MoveUp and MoveLeft form a separate tween chain. Each leg
 * stretches one child of MarkerLines and names the next leg as its oncomplete callback, and the
 * chain also ends in onComplete.
 */
using UnityEngine;

public class DragBrainScalpel : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;

    public GameObject MarkerLines;

    public GameObject LineEffect;

    bool isDrag;
    /// <summary>
    /// Set on a hit and never cleared, so the scalpel can be used only once.
    /// </summary>
    bool isCollide;

    bool isFade;

    void OnMouseDown()
    {
        if (!isCollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position -
                Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            // Tilts the scalpel 20 degrees while it is held.
            iTween.RotateTo(gameObject, iTween.Hash("z", 20f, "time", 0.3f));

            Pointer.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        if (!isDrag)
        {
            iTween.MoveTo(gameObject, new Vector3(0, -3.95f, 0), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));


        }
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Uses this object's BoxCollider, which no attribute requires here, so the object must
        // carry one.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            isCollide = true;
            isFade = true;
            Pointer.SetActive(false);
            gameObject.GetComponent<Animator>().enabled = true;
            // Gives the Animator 6.5 seconds before AnimComp stops it.
            Invoke("AnimComp", 6.5f);
        }
    }

    public void AnimComp()
    {
        print("Animation Complete");
        // Stopping the Animator first lets the tweens below move and rotate the scalpel without
        // the animation overriding them.
        gameObject.GetComponent<Animator>().enabled = false;
        iTween.MoveTo(gameObject, new Vector3(0, -3.95f, 0), 0.2f);
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
        // The half-second gap lets the 0.2-second move back and the 0.3-second turn finish before
        // the slide out starts.
        Invoke("onComplete", 0.5f);

    }

    public void MoveRight()
    {
        // Leg one moves x to 1.65 over 2 seconds while MarkerLines child 1 stretches along x to 1,
        // then calls MoveUp by name.
        iTween.MoveTo(gameObject, iTween.Hash("x", 1.65f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveUp"));
        iTween.ScaleTo(MarkerLines.transform.GetChild(1).gameObject, iTween.Hash("x", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
    }


    public void MoveUp()
    {
        // Leg two moves y to 1.13 while child 2 stretches along y, then calls MoveLeft.
        iTween.MoveTo(gameObject, iTween.Hash("y", 1.13f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveLeft"));
        iTween.ScaleTo(MarkerLines.transform.GetChild(2).gameObject, iTween.Hash("y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
    }


    public void MoveLeft()
    {
        // Leg three moves x to -0.21 while child 3 stretches along x, then calls onComplete.
        iTween.MoveTo(gameObject, iTween.Hash("x", -0.21f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        iTween.ScaleTo(MarkerLines.transform.GetChild(3).gameObject, iTween.Hash("x", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
    }


    public void DestroyMarker()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        if (isFade)
        {
            if (LineEffect.GetComponent<tk2dSprite>().color.a > 0)
            {
                // At 0.002 per frame, alpha 1 takes 500 frames to reach zero, about 8 seconds at
                // 60 frames per second, half the speed of the marker's fade.
                LineEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, LineEffect.GetComponent<tk2dSprite>().color.a - 0.002f);
            }
            else
            {
                isFade = false;
            }
        }
    }


    void onComplete()
    {
        // Slides to x -7 in 0.3 seconds, then DestroyMarker destroys this object.
        iTween.MoveTo(gameObject, iTween.Hash("x", -7f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyMarker"));

    }
}

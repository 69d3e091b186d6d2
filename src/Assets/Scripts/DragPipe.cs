/*
 * Drags one of two pipes, chosen by id, onto a shared target marker. A hit places the pipe beside
 * the marker and slides it to its final spot at y = 1.62. When any pipe's slide ends while Pipe2
 * is already at that height, the pump animation and sound start and the next tool slides in.
 * isDone makes each pipe a one-time drop.
 */
using UnityEngine;
 
[RequireComponent(typeof(BoxCollider))]
public class DragPipe : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public int id;
    public GameObject pointer,NextTool, Pump, Pipe2,StarParticles;
    bool isDone;
    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            // The pointer is shared, so each grab moves it to this pipe's side.
            if (id == 1)
            {
                pointer.transform.position = new Vector3(-1.18f, 1.57f, 0f);
            }
            else
            {
                pointer.transform.position = new Vector3(1.18f, 1.57f, 0f);
            }
            pointer.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(1f,1f,1f);
        }
    } 
 
    void OnMouseUp()
    {
        if (!isDone)
        {
            if (id==1)
            {
                // The two ids rest at different x so both pipes sit side by side.
                iTween.MoveTo(gameObject, new Vector3(-1.65f,-4.09f,0f), 0.2f);
            }
            else
            {
                iTween.MoveTo(gameObject, new Vector3(-0.63f,-4.09f,0f), 0.2f);
            }
            gameObject.GetComponent<ScaleTo>().enabled = true;
            pointer.SetActive(false);
        }
    }  

    void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }

        Vector3 cursorScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 currentPos = Camera.main.ScreenToWorldPoint(cursorScreenPoint) + offset;
        transform.position = currentPos;
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(pointer.GetComponent<BoxCollider>().bounds))
        {
            
            gameObject.GetComponent<tk2dSprite>().SortingOrder = 1;
            pointer.SetActive(false);
            isDone = true;
            if (id == 1)
            {
                // The pipe starts two units outside the marker so it slides inward. With the
                // marker at -1.18, it starts at -3.18 and moves to -0.75.
                gameObject.transform.position = new Vector3(pointer.transform.position.x- 2f, pointer.transform.position.y, 0f);
                iTween.MoveTo(gameObject,iTween.Hash("x",-0.75f,"y",1.62f,"time",1.0f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
            }
            else
            {
                gameObject.transform.position = new Vector3(pointer.transform.position.x + 2f , pointer.transform.position.y, 0f);
                iTween.MoveTo(gameObject,iTween.Hash("x",0.75f,"y",1.62f,"time",1.0f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
            }
        }
    }

    void onComplete()
    {
        // This compares with a tolerance instead of equality. Pipe2 sits at rest at y = -4.09, so
        // the pump starts only from a pipe whose slide ends after Pipe2 has reached 1.62, and that
        // can be Pipe2 itself.
        if (System.Math.Abs(Pipe2.transform.position.y - 1.62f) < 0.001f)
        {
            Pump.GetComponent<Animator>().enabled = true;
            Pump.GetComponent<AudioSource>().enabled = true;
            iTween.MoveTo(NextTool, iTween.Hash("x",0f,"time",0.5f,"easetype", iTween.EaseType.linear));
            StarParticles.SetActive ( false);
            StarParticles.SetActive (true);
        }
    }
}

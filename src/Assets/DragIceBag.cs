/*
 * Lets the player rub a dragged object over three bumps in turn, shrinking the current bump and
 * filling a bar on each drag frame that overlaps it. The count field picks the current child of
 * both bumps and bumsPointers. isDone is set after the third bump and makes every mouse handler do
 * nothing. The finish slides NextTool in and this object out, and that tween's callback runs
 * onComplete.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragIceBag : MonoBehaviour
{
  
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject bumps;
    public GameObject bumsPointers;
    public GameObject StarParticles;
    public GameObject pbar;
    public GameObject NextTool;
    private bool isDone;
    private int count;
    private void OnMouseDown()
    {
        if (isDone)
            return;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Keeps the world-space gap between the object and the cursor so OnMouseDrag can add it
        // back, which stops the object jumping to the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        bumsPointers.SetActive(true);
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", .3f)); gameObject.GetComponent<ScaleTo>().enabled = false; pbar.SetActive(true);
    }
    private void OnMouseUp()
    {

        if (!isDone)
        {
            iTween.MoveTo(this.gameObject, new Vector3(0, -4.14f, 0), .2f);
            bumsPointers.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = false;
            iTween.RotateTo(this.gameObject, iTween.Hash("z", -90f, "time", .3f)); gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    private void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;

        // Only the bump at index count is tested, so the bumps must be cleared in child order.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(bumps.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
        {
            if (bumps.transform.GetChild(count).gameObject.activeSelf == true)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                // Each overlapping frame takes 0.008 off the bump's x and y scale and adds 0.013
                // to the bar's height. A bump at x scale 1 needs about 75 such frames to reach
                // 0.4.
                if (bumps.transform.GetChild(count).transform.localScale.x > .4)
                {
                    pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, pbar.transform.GetChild(0).transform.localScale.y + .013f, 1f);
                    
                    bumps.transform.GetChild(count).transform.localScale = new Vector3(bumps.transform.GetChild(count).transform.localScale.x - .008f, bumps.transform.GetChild(count).transform.localScale.y - .008f, 0f);
                }
                else
                {  
                    bumps.transform.GetChild(count).gameObject.SetActive(false);
                    // Index 2 is the third bump, so the job is finished after three bumps.
                    if (count == 2)
                    { pbar.SetActive(false); isDone = true;NextTool.SetActive(true);
                        Destroy(bumsPointers);
                        gameObject.GetComponent<AudioSource>().enabled = false;
                        iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
                    }
                    else
                    {
                        // Empties the bar and moves the visible pointer to the next bump as count
                        // advances.
                        pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, 0f, 1f);
                        bumsPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = false;
                        count += 1;
                        bumsPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = true;
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// iTween calls this by name from the slide-out tween's oncomplete, so renaming it breaks the
    /// finish. Turning StarParticles off first makes SetActive(true) a new activation even if it
    /// was already active.
    /// </summary>
    void onComplete()
    {
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        Destroy(bumps);       Destroy(this.gameObject);
    }
}

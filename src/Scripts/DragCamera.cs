/*
 * Lets the player drag this object until its child 0 collider touches Pointer's collider. It then
 * locks the object in place and loads the MiniGame scene one second later; a release before that
 * snaps it back to its start spot.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragCamera : MonoBehaviour {
    private Vector3 screenPoint;

    private Vector3 offset;

    private bool isCollide = false;
    public GameObject Pointer;
    void OnMouseDown()
    {
        // isCollide locks all three mouse handlers once the target has been reached.
        if (!isCollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = false;
            // Sets unit scale so the held object does not keep whatever scale it had when ScaleTo
            // was turned off.
            gameObject.transform.localScale = new Vector3(1,1,1);
        }
    }

    void OnMouseUp()
    {
        if (!isCollide)
        {
            gameObject.transform.position = new Vector3(2.59f, -3.59f, 0f);
            Pointer.SetActive(false);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        if (isCollide == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
       
        
        // The hit test uses child 0's collider, not the BoxCollider that this class requires on
        // the object itself.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            isCollide = true;
			gameObject.transform.position = new Vector3(2.15f, -0.28f, 0f);
            Invoke("onComplete", 1f);
            
        }
    }
    void onComplete()
    {
        Application.LoadLevel("MiniGame");
    }
}

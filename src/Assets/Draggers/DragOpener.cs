/*
 * Drives a four-step drag in which the same opener sprite is placed on each child of openers in
 * turn; after the last step the openers spread apart to reveal the skin opening. On press the
 * sprite copies the rotation and sprite scale of the openers child at count and shows the Pointer
 * there. Dragging onto the Pointer activates that child and then either waits 1.1 s for openDrag
 * to advance count or, at count 3, runs onComplete. The final tween of onComplete calls
 * DestroyObject, which shows the end-of-step UI and removes this object. openers needs children at
 * indices 0 to 3.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragOpener : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	
	int count;
	public GameObject openers;
	public GameObject Clock;
	public GameObject Pointer;
	public GameObject Baloons;
	public GameObject Next;
	public GameObject SkinOpening;
	public GameObject Cut;
	public float posx;
	public float posy;
	public float rot;
	
	bool isDrag;
	bool isCollide = false;

	 void OnMouseDown()
	{
		if(!isCollide)
		{
			Debug.Log("clicked");
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			
			// The Pointer marks where the current step's opener goes, and copying the child's
			// rotation and scale makes the dragged sprite match that target.
			Pointer.transform.position = openers.transform.GetChild(count).transform.position;
			gameObject.transform.localRotation = openers.transform.GetChild(count).transform.localRotation;
			gameObject.GetComponent<tk2dSprite>().scale = openers.transform.GetChild(count).GetComponent<tk2dSprite>().scale;
			gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0,0);
			Pointer.SetActive(true);
			gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}
	
		 void OnMouseUp()
	{
		if(!isCollide)
		{
			Pointer.SetActive(false);
			gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo(this.gameObject, new Vector3(posx,posy,0f), 0.2f);
			// Steps 1 and 3 rest at 90 degrees; steps 0 and 2 use the inspector value rot.
			if(count == 1 || count == 3)
			{
				iTween.RotateTo(gameObject, new Vector3 (0,0,90), 0.2f);
			}
			else
			{
				iTween.RotateTo(gameObject, new Vector3 (0,0,rot), 0.2f);
			}
		}
	}
	
	void OnMouseDrag()
	{
		if(isDrag) return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// The collider is off from a hit until openDrag runs, so this check keeps a second hit
		// from registering during the 1.1 s wait.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects( Pointer.GetComponent<BoxCollider>().bounds) && gameObject.GetComponent<BoxCollider>().enabled == true)
		{
			isDrag = true;
			isCollide = true;
			Pointer.SetActive(false);
			gameObject.GetComponent<ScaleTo>().enabled = true;
			// Starts 5 units below the rest point in local space; the tween below raises it back
			// to posy over 1 s.
			gameObject.transform.localPosition = new Vector3(posx,posy-5f,0f);
			gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0,0);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			if(count == 1 || count == 3)
			{
				iTween.RotateTo(gameObject, new Vector3 (0,0,90), 0.2f);
			}
			else
			{
				iTween.RotateTo(gameObject, new Vector3 (0,0,rot), 0.2f);
			}
			openers.transform.GetChild(count).gameObject.SetActive(true);
			// Steps 0, 1 and 2 go on to the next child. Step 3 hides this sprite, leaving the four
			// activated openers children visible, and starts the final spread.
			if(count < 3 )
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
				iTween.MoveTo(this.gameObject, iTween.Hash("y", posy, "time", 1f, "easetype", iTween.EaseType.linear));
				Invoke("openDrag",1.1f);
			}
			else
			{
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				onComplete();
				
			}
			
		}
	}
	
	public void openDrag()
	{
		gameObject.GetComponent<BoxCollider>().enabled = true;
		// Re-enabling the collider and clearing isCollide lets the next press and drag start for
		// the new count.
		count ++;
		isCollide =false;
		gameObject.GetComponent<MeshRenderer>().enabled = true;
	}
	
	public void DestroyObject()
	{
		Clock.SetActive(false);
		Baloons.SetActive(true);
		iTween.MoveTo(Next, iTween.Hash("x", 2.44f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy(gameObject);
	}

	void onComplete()
	{
		SkinOpening.SetActive(true);
		Cut.SetActive(false);
		// Children 0 and 2 move to positive x and children 1 and 3 to negative x, with mirrored
		// rotations. Only child 3's rotation carries the completion callback, so DestroyObject
		// runs once after the 1 s spread.
		iTween.MoveTo(openers.transform.GetChild(0).gameObject,iTween.Hash("x",1.24f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(openers.transform.GetChild(1).gameObject,iTween.Hash("x",-1.24f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(openers.transform.GetChild(2).gameObject,iTween.Hash("x",1.37f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(openers.transform.GetChild(3).gameObject,iTween.Hash("x",-1.37f,"time",1f,"easetype",iTween.EaseType.linear));
		
		iTween.RotateTo(openers.transform.GetChild(0).gameObject,iTween.Hash("z",24.44f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(openers.transform.GetChild(1).gameObject,iTween.Hash("z",-24.44f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(openers.transform.GetChild(2).gameObject,iTween.Hash("z",-26.9f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(openers.transform.GetChild(3).gameObject,iTween.Hash("z",26.9f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","DestroyObject"));
		
		
	}
}

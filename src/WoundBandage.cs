/*
 * Lets the player drag a bandage onto the skin. A press shows the pointer at Skin and stops the
 * idle ScaleTo effect. A drag follows the cursor, and overlapping the pointer's box hides the
 * pointer, shows the applied bandage and hides this mesh. One second later onComplete clears the
 * clock, skin, wound and stitches, shows the balloons and Next, and destroys the bandage. A
 * release slides the bandage back to (0, -3.99).
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class WoundBandage : MonoBehaviour
{
	private Vector3 screenPoint;
	
	private Vector3 offset;
	
	public GameObject Pointer;
	
	public GameObject Clock;
	
	public GameObject BandageApply;
	
	public GameObject Skin;
	
	public GameObject Wound;
	
	public GameObject Next;
	
	public GameObject Stitches;
	
	public GameObject Baloons;

	void OnMouseDown()
	{
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		Pointer.transform.position = Skin.transform.position;
		Pointer.SetActive(true);
		gameObject.GetComponent<ScaleTo>().enabled = false;
	}

	void OnMouseUp()
	{
		iTween.MoveTo(gameObject, new Vector3(0f, -3.99f, 0f), 0.2f);
		Pointer.SetActive(false);
		gameObject.GetComponent<ScaleTo>().enabled = true;
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// The pointer sits on Skin from the press, so this overlap means the bandage has reached
		// the skin.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			BandageApply.SetActive(true);

			// The renderer is hidden rather than the object, so the object stays alive for the
			// delayed onComplete.
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			
			Invoke("onComplete", 1f);
		}
	}
	
	private void onComplete()
	{
		Clock.SetActive(false);
		Baloons.SetActive(true);
		
		Skin.SetActive(false);
		Wound.SetActive(false);
		Stitches.SetActive(false);
		
		Next.SetActive(true);
		// Destroys the whole bandage object, not just this component.
		Destroy(gameObject);
	}
}

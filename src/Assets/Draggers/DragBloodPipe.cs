/*
 * Runs a two-round blood-bag drag in which the bag is dragged onto a Pointer over a mask, plays a
 * transfusion, then resets for the next round. OnMouseDown places the Pointer on the Masks child
 * at count, and OnMouseDrag detects the hit and lifts the bag. The end of that lift calls
 * injectBlood, which drains Blood and starts the alpha fade that Update advances each frame.
 * MoveBag and then openDrag either reopen input or finish. count selects the Masks and Lungs
 * child, so both need children at indices 0 and 1.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragBloodPipe : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	
	public GameObject RedPipe1;
	public GameObject RedPipe2;
	public GameObject Pointer;
	public GameObject Lungs;
	public GameObject Blood;
	public GameObject Masks;
	public GameObject BloodBag;
	
	public GameObject Baloons;
	public GameObject Next;
	public GameObject Clock;
	
	/// <summary>
	/// isDrag stops OnMouseDrag from moving the bag again after a hit in the same press. IsCollide
	/// blocks presses and releases until openDrag starts the next round.
	/// </summary>
	bool isDrag;
	bool IsCollide = false;
	
	bool isFading1 = false;
	bool isFading2 = false;
	
	/// <summary>
	/// Round index: 0 for the first transfusion and 1 for the second, after which openDrag ends the
	/// sequence.
	/// </summary>
	int count = 0;
	
	 void OnMouseDown()
	{
		if(!IsCollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The offset keeps the grab point fixed relative to the cursor, so the bag does not
			// jump to center on it.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<ScaleTo>().enabled = false;
			gameObject.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
			
			Pointer.transform.position = new Vector3(Masks.transform.GetChild(count).transform.position.x, Masks.transform.GetChild(count).transform.position.y, 0);
			Pointer.SetActive(true);
		}
	}
	
		 void OnMouseUp()
	{
		if(!IsCollide)
		{
			// A release without a hit sends the bag back to its rest position (-1.52, -4) and
			// restarts the idle ScaleTo.
			iTween.MoveTo(gameObject,new Vector3(-1.52f,-4f,0f),0.2f);
			gameObject.GetComponent<ScaleTo>().enabled = true;
			Pointer.SetActive(false);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDrag) return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects( Pointer.GetComponent<BoxCollider>().bounds))
		{
			isDrag = true;
			IsCollide = true;
			// Snaps the bag 1.5 units under the Pointer; the tween below lifts it 1.2 units over
			// 0.5 s before injectBlood runs.
			gameObject.transform.position = new Vector3(Pointer.transform.position.x,Pointer.transform.position.y-1.5f,0f);
			Masks.transform.GetChild(count).gameObject.SetActive(true);
			Pointer.SetActive(false);
			iTween.MoveTo(gameObject, iTween.Hash("y",gameObject.transform.position.y+1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","injectBlood"));
		}
	}
	
	public void injectBlood()
	{
		Blood.GetComponent<AudioSource>().enabled = true;
		isFading1 = true;
		iTween.ScaleTo(Blood,iTween.Hash("y",0f,"time",3f,"easetype",iTween.EaseType.linear));
		// The extra 0.1 s lets the 3 s Blood drain finish before MoveBag stops the audio and
		// resets the bag.
		Invoke("MoveBag",3.1f);
	}
	
	void Update()
	{
		if(isFading1)
		{
			// Alpha rises by 0.02 per frame, so from 0 it takes about 50 frames before isFading2
			// takes over and lowers the pipes back to 0 at the same rate.
			if(RedPipe1.GetComponent<tk2dSprite>().color.a <1)
			{
				RedPipe1.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,RedPipe1.GetComponent<tk2dSprite>().color.a + 0.02f);
				RedPipe2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,RedPipe2.GetComponent<tk2dSprite>().color.a + 0.02f);
				Lungs.transform.GetChild(count).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,Lungs.transform.GetChild(count).GetComponent<tk2dSprite>().color.a + 0.02f);
			}
			else
			{
				isFading1 = false;
				isFading2 = true;
			}
		}
		if(isFading2)
		{
			if(RedPipe1.GetComponent<tk2dSprite>().color.a >0)
			{
				RedPipe1.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,RedPipe1.GetComponent<tk2dSprite>().color.a - 0.02f);
				RedPipe2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,RedPipe2.GetComponent<tk2dSprite>().color.a - 0.02f);
				Lungs.transform.GetChild(count).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,Lungs.transform.GetChild(count).GetComponent<tk2dSprite>().color.a + 0.02f);
			}
			else
			{
				isFading2 = false;
			}
		}
	}
	
	public void MoveBag()
	{
		Blood.GetComponent<AudioSource>().enabled = false;
		gameObject.transform.position = new Vector3(-1.52f,-4f,0f);
		gameObject.GetComponent<ScaleTo>().enabled = true;
		Pointer.SetActive(false);
		// openDrag runs only after BloodBag has dropped to y = -5.
		iTween.MoveTo(BloodBag,iTween.Hash("y",-5f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","openDrag"));
	}
	
	public void openDrag()
	{
		// count 1 means the second round has just ended. Otherwise Blood's scale is restored, the
		// bag returns, input reopens and count moves to the next Masks and Lungs child.
		if(count == 1)
		{
			Clock.SetActive(false);
			iTween.MoveTo(Next, iTween.Hash("x", 2.44f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			Baloons.SetActive(true);
			Destroy(BloodBag);
		}
		else
		{
			Blood.transform.localScale = new Vector3(1f,1f,1f);
			iTween.MoveTo(BloodBag,iTween.Hash("y",0f,"time",1f,"easetype",iTween.EaseType.linear));
			IsCollide = false;
			count++;
		}
	}
	
	void onComplete()
	{
	}
}

/*
 * Lets the player drag the blanket onto the Pointer target. A press enlarges the blanket and shows
 * the pointer at a fixed spot. A release before the target is reached tweens the blanket back to
 * its rest position and restarts its idle Animator. While dragging, the blanket follows the mouse.
 * Once it overlaps Pointer's box, it swaps to BlanketAfterPick and latches isDrag. When that
 * scale-in finishes, onComplete slides Mask in and removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBlanket : MonoBehaviour 
{
	
	//####################################################################
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Mask; 
	public GameObject Pointer;
	public GameObject BlanketAfterPick;
	public GameObject ToolsParticle;
	/// <summary>
	/// Once set, isDrag makes all three mouse handlers do nothing.
	/// </summary>
	private bool isDrag;
	
	//####################################################################	
	
	void OnMouseDown() 
	{
		if(!isDrag)
		{
            ToolsParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The offset keeps the grab point under the cursor. For example, with the object at
			// (1,2) and the mouse at world (0.5,2), the offset is (0.5,0), and OnMouseDrag adds it
			// back.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.3f,"y",1.3f,"time",0.3f));
			Pointer.transform.position = new Vector3(0f,-0.29f,0f);
			gameObject.GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}	
	}
		
	//-------------------------------------------------------------------------
	
	void OnMouseUp() 
	{
		if(!isDrag)
		{
			// Rest position is x=0, y=-4.0211.
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211f,"time",0.3f));
			iTween.ScaleTo(gameObject,iTween.Hash("x",1,"y",1,"time",0.3f));
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}
	//--------------------------------------------------------------------------
	
	void OnMouseDrag() 
	{
		if (isDrag)
				return;


			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;

			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
			{
				BlanketAfterPick.SetActive(true);
				iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f)); 
				// onComplete is reached only through this tween's callback, which is resolved by
				// name on this gameObject.
				iTween.ScaleTo(BlanketAfterPick,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
				Pointer.SetActive(false);
				isDrag = true;
			}	
	}

	private void onComplete()
	{	
        ToolsParticle.SetActive(true);
		iTween.MoveTo(Mask,iTween.Hash("x",0f,"time",1f,"easetype",iTween.EaseType.linear));
		// Only this script is removed, so the blanket objects stay in the scene.
		Destroy(gameObject.GetComponent<DragBlanket>());
	}
	//--------------------------------------------------------------------------
	
}

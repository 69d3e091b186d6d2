/*
 * Drag step that puts the cap on. A press enlarges the dragged cap and shows the pointer at a
 * fixed head position. A release tweens it back and restarts its Animator. On overlap with
 * Pointer's box, the real Cap is shown, Hairs are hidden, and the dragged copy shrinks to nothing.
 * When the shrink ends, onComplete activates the stethoscope and removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragCap : MonoBehaviour 
{

	//####################################################################
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject StethoScop;
	public GameObject Hairs;
	public GameObject Cap;
    public GameObject ToolParticle;
	private bool isDrag;
	
	//####################################################################	
	
	void OnMouseDown() 
	{
		if(!isDrag)
		{
            ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			// The fixed spot where the cap belongs. OnMouseDrag tests against Pointer's box placed
			// here.
			Pointer.transform.position = new Vector3(-0.4462021f,3.346397f,0f);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.3f,"y",1.3f,"time",0.3f));
			gameObject.GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}	
	}
		
	//-------------------------------------------------------------------------
	
	void OnMouseUp() 
	{
		if(!isDrag)
		{
			// Rest position is (-1.110303, -4.0211), matching where the idle Animator expects the
			// cap.
			iTween.MoveTo(gameObject,iTween.Hash("x",-1.110303f,"y",-4.0211f,"time",0.3f));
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
				Cap.SetActive(true);
				Hairs.SetActive(false);
				Pointer.SetActive(false);
				// onComplete waits for this 0.5 s shrink, so the stethoscope unlocks only after
				// the copy has vanished.
				iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","onComplete"));
				isDrag = true;
			}	
	}
    private void onComplete()
    {
        if(!GameManager.Instance.isMute )
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
          ToolParticle.SetActive(true);
	    // The stethoscope only becomes animated and clickable here.
	    StethoScop.GetComponent<Animator>().enabled = true;
        StethoScop.GetComponent<BoxCollider>().enabled = true;
		Destroy(gameObject.GetComponent<DragCap>());
    }
	//--------------------------------------------------------------------------

}

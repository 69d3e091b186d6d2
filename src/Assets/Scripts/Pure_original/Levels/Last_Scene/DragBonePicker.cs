/*
 * Picker tool that moves bone pieces one at a time into a tray. A press hides the picker mesh,
 * shows PickerAfterPick and slides Tray in, and a release without a grab tweens everything back.
 * While dragging, touching any active child of Bones hides that child and flies the picker to the
 * tray. The flight's callback RemoveBone drops the bone into the tray and tweens the tray out, and
 * OpenDrag then re-arms the picker. When children 0 to 3 of Bones are all hidden, RemoveBone sends
 * the picker off, brings Retracter in and destroys this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBonePicker : MonoBehaviour
{
	//####################################################################
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject PickerAfterPick;
	public GameObject PickerWithBone;
	public GameObject Tray;
	public GameObject BoneInTray;
	public GameObject Bones;
	public GameObject Retracter;
	public GameObject ToolParticle;
	/// <summary>
	/// isDrag stops the picker following the mouse after a grab. iscollide blocks press and release
	/// until OpenDrag clears it.
	/// </summary>
	private bool isDrag,iscollide;
	private int count = 1;
	
	//####################################################################
	
	void OnMouseDown() 
	{
		if(!iscollide)
		{
			ToolParticle.SetActive(false);
			// Clears the latch from the previous grab so the next drag can move the picker again.
			isDrag = false; 
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			PickerAfterPick.SetActive(true);
			iTween.MoveTo(Tray,iTween.Hash("x",-1.5f,"time",0.5f));
			gameObject.GetComponent<Animator>().enabled = false;
            // The tray sound plays only when the game is not muted.
            if(!GameManager.Instance.isMute )
            {
                SoundEffectHelper.Instance.PlayTraySound();
            }
		}	
	}
		
	//-------------------------------------------------------------------------
	
	void OnMouseUp() 
	{
		if(!iscollide)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211f,"time",0.3f));
			iTween.MoveTo(Tray,iTween.Hash("x",-5f,"time",0.5f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			PickerAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled = true;
		}
		
	}

	public void RemoveBone()
	{
		BoneInTray.SetActive(true);
		gameObject.GetComponent<MeshRenderer>().enabled = true;
		PickerWithBone.SetActive(false);
		// OpenDrag runs after this 0.5 s tray tween, which hides the tray bone and clears
		// iscollide.
		iTween.MoveTo(Tray,iTween.Hash("x",-5f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));

		// Only children 0 to 3 are checked, so Bones needs at least four children, and any child
		// beyond index 3 does not hold back the finish.
		if(!Bones.transform.GetChild(1).gameObject.activeSelf && !Bones.transform.GetChild(2).gameObject.activeSelf && !Bones.transform.GetChild(3).gameObject.activeSelf && !Bones.transform.GetChild(0).gameObject.activeSelf)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.3f,"easetype",iTween.EaseType.linear));
            // onComplete runs at once, while the move to x=-8 is still playing.
            onComplete();
		}
		else
		{
			// Pieces are left, so the picker returns to its rest spot (0, -4.0211).
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211f,"time",0.3f));
		}
		
	}

	public void OpenDrag()
	{
		BoneInTray.SetActive(false);
		gameObject.GetComponent<Animator>().enabled = true;
		iscollide = false;
	}
	
	//--------------------------------------------------------------------------
	
	void OnMouseDrag() 
	{
		if (isDrag)
				return;

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		
		for(int i=0;i<Bones.transform.childCount;i++)
			{
				if(Bones.transform.GetChild(i).gameObject.activeSelf)
					{
						if(PickerAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Bones.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
						{
							 Bones.transform.GetChild(i).gameObject.SetActive(false);
                             Bones.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;

							PickerWithBone.SetActive(true);
							PickerAfterPick.SetActive(false);
                            // The flight target is offset from the tray. With the tray at x=-1.5
                            // after OnMouseDown, the target x is -0.5.
                            iTween.MoveTo(gameObject,iTween.Hash("x",Tray.transform.position.x+1f ,"y", Tray.transform.position.y+0.5f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveBone"));
                            isDrag = true;
                            // iscollide keeps OnMouseUp from pulling the picker back while it
                            // flies to the tray.
                            iscollide = true;
						}	
					}
			}

	}

    private void onComplete()
    {
       if(!GameManager.Instance.isMute )
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        ToolParticle.SetActive(true);
         iTween.MoveTo(Retracter,iTween.Hash("y",-4.3f,"time",0.3f));
         Destroy(gameObject.GetComponent<DragBonePicker>());

    }
    


	//--------------------------------------------------------------------------
	
}

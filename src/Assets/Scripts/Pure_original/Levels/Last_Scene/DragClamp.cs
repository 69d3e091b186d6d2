/*
 * Drag step for the clamp. A press hides the clamp mesh, shows ClampAfterPick and puts the pointer
 * on the bone to extract. A release restores everything and tweens the clamp back. On overlap with
 * the bone, the clamp moves to a fixed spot, and its callback OpenBones rotates the clamp jaws,
 * pulls the bones apart and calls onComplete. onComplete brings in Tongs and removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragClamp : MonoBehaviour 
{

	//####################################################################
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject ClampAfterPick;
	public GameObject BoneToEXtract;
	public GameObject UpperBone,LowerBone;
	public GameObject UpperClamp,LowerClamp;
	public GameObject Tongs;
	public GameObject Toolparticle;
	
	private bool isDrag;
	
	//####################################################################	
	
	void OnMouseDown() 
	{
		if(!isDrag)
		{
            Toolparticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
	        // The pointer is only a hint here. Unlike the other drag steps, the hit test below
	        // uses BoneToEXtract's own box.
	        Pointer.transform.position = BoneToEXtract.transform.position;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			ClampAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}	
	}
		
	//-------------------------------------------------------------------------
	
	void OnMouseUp() 
	{
		if(!isDrag)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211f,"time",0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			ClampAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}
		
		/// <summary>
		/// The clamp halves rotate to z=0 and z=355 while the bones spread to y=-0.6 and
		/// y=-1.197302, all over 1 s.
		/// </summary>
		public void OpenBones()
		{
            iTween.RotateTo(UpperClamp,iTween.Hash("z",0f,"time",1f,"easetype",iTween.EaseType.linear));
            iTween.RotateTo(LowerClamp,iTween.Hash("z",355f,"time",1f,"easetype",iTween.EaseType.linear));

            iTween.MoveTo(UpperBone,iTween.Hash("y",-0.6f,"time",1f,"easetype",iTween.EaseType.linear));
            iTween.MoveTo(LowerBone,iTween.Hash("y",-1.197302f,"time",1f,"easetype",iTween.EaseType.linear));
            // Called right away rather than as a tween callback, so Tongs slide in while the bones
            // are still opening.
            onComplete();
		
		}
	//--------------------------------------------------------------------------
	
	void OnMouseDrag() 
	{
		if (isDrag)
				return;


			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;

			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(BoneToEXtract.GetComponent<BoxCollider>().bounds))
			{
                // The clamp snaps to (-0.682143, -1.024047) over 1 s before OpenBones runs.
                iTween.MoveTo(gameObject,iTween.Hash("x",-0.682143f,"y",-1.024047f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenBones"));
				Pointer.SetActive(false);
				isDrag = true;
			}	
	}
    private void onComplete()
    {
            iTween.MoveTo(Tongs,iTween.Hash("y",-4f,"time",0.3f));
        	// Only this script is removed, and the clamp stays where it snapped.
        	Destroy(gameObject.GetComponent<DragClamp>());
    }
	//--------------------------------------------------------------------------
	
}

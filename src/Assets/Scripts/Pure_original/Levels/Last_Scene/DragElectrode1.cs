/*
 * Electrode drag for the X-ray step, with behaviour split by GameManager.isScene. A press hides
 * the mesh, shows ElectrodeAfterPick and places the pointer, and a release returns the electrode
 * to (-0.7,-4.2). On overlap, the electrode snaps to (-0.7,-1.2) and latches isDrag. Only if
 * ElectrodeAfterPick2 is already active does it slide Machine in and start the callback chain
 * ShowXrayAnim, then ShowXrayPointer, then onComplete directly when isScene is set, or
 * RemoveMachine first when it is not. isMachine makes Update fade Background in, and onComplete
 * reveals NextButton and removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode1 : MonoBehaviour 
{
	
	//####################################################################
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject ElectrodeAfterPick;
	public GameObject Clock;
	public GameObject ElectrodeAfterPick2;
    public GameObject Background;
    public GameObject Machine;
	public GameObject Xray;
	public GameObject XrayPointer;
	public GameObject NextButton;
	public GameObject ToolParticle;
    public GameObject BaloonParticle;
	private bool isDrag;
    /// <summary>
    /// Set once the machine sequence starts, and never cleared here.
    /// </summary>
    private bool isMachine;
	
	//####################################################################	
	
	void OnMouseDown() 
	{
		if(!isDrag)
		{
            this.BaloonParticle.SetActive(false);
            ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

			// Both modes use the same x,y, but z is 0 when isScene is set and -0.85 otherwise.
			if(GameManager.Instance.isScene)
			Pointer.transform.position = new Vector3(-0.187768f,-0.868176f,0f);
			else
				Pointer.transform.position = new Vector3(-0.187768f,-0.868176f,-0.85f);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			ElectrodeAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}	
	}
		
	//-------------------------------------------------------------------------
	
	void OnMouseUp() 
	{
		if(!isDrag)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",-0.7f,"y",-4.2f,"time",0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			ElectrodeAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}

		public void ShowXrayAnim()
		{
			Xray.SetActive(true);
            if(!GameManager.Instance.isMute)
            {
                SoundEffectHelper.Instance.PlayXraySound();
            }
			iTween.MoveTo(Machine,iTween.Hash("x",-0.3f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowXrayPointer"));
		}

		public void ShowXrayPointer()
		{
			XrayPointer.SetActive(true);
			if(GameManager.Instance.isScene)
			{
                // In scene mode, the callback goes straight to onComplete and the machine stays in
                // place.
                iTween.ScaleTo(XrayPointer,iTween.Hash("x",1.2f,"y",1.2f,"time",0.3f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
			}
			else
				iTween.ScaleTo(XrayPointer,iTween.Hash("x",0.7f,"y",0.7f,"time",0.3f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
		}


		public void RemoveMachine()
		{
            // Machine already sits at x=-0.3 from the earlier tweens, so this 2 s move acts as a
            // delay before onComplete.
            iTween.MoveTo(Machine,iTween.Hash("x",-0.3f,"time",2f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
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
				Pointer.SetActive(false);
				iTween.MoveTo(gameObject,iTween.Hash("x",-0.7f,"y",-1.2f,"time",0.3f));
				// Enabling the AudioSource here plays the electrode's sound at the moment it is
				// placed.
				gameObject.GetComponent<AudioSource>().enabled = true;
				// If the second electrode is not yet active, this one stays placed and latched,
				// and no machine sequence starts from here.
				if(ElectrodeAfterPick2.activeSelf)
				{
					iTween.MoveTo(Machine,iTween.Hash("x",-0.3f,"time",1f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowXrayAnim"));
                    isMachine=true;
				}
				isDrag = true;
			}	
	}

    void Update()
    {
        if(isMachine)
        {
           
                    // Alpha rises by 0.01 per frame until it reaches 1. Starting from 0 this takes
                    // about 100 frames, around 1.7 s at 60 fps. The RGB is forced to white each
                    // frame.
                    if(Background.GetComponent<tk2dSprite>().color.a<1f)
                    {
                       Background.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,Background.GetComponent<tk2dSprite>().color.a+0.01f) ;
                    }   
        }
    }
    void onComplete()
    {
        Clock.SetActive(false);
        if(!GameManager.Instance.isMute)
        {
            SoundEffectHelper.Instance.StageCompletionSound();
        }
        if(GameManager.Instance.isScene)
        {
            iTween.MoveTo(NextButton,iTween.Hash("x",2.47f,"time",0.5f,"easetype",iTween.EaseType.linear));
        }
        else
        {
            // Outside scene mode, the background, machine and both electrodes leave, and
            // isXrayDone is recorded.
            Background.SetActive(false);
            iTween.MoveTo(Machine,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
            iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
            iTween.MoveTo(ElectrodeAfterPick2,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
           
            GameManager.Instance.isXrayDone=true;
            iTween.MoveTo(NextButton,iTween.Hash("x",2.47f,"time",0.5f,"easetype",iTween.EaseType.linear));
        }
         
               this.BaloonParticle.SetActive(true);
               ToolParticle.SetActive(true);
               // Only this script is destroyed, and the moved objects stay in the scene.
               Destroy(gameObject.GetComponent<DragElectrode1>());
    }


	//--------------------------------------------------------------------------
	
}

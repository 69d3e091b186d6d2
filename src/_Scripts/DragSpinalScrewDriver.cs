/*
 * Drives a six-step drag exercise in which the tool is dragged onto one placed screw after
 * another, with count (1 to 6) picking child count-1 of ScrewAfterPlacing as the target. A press
 * hides the resting mesh, shows the picked-up copy and moves Pointer onto the current screw. A
 * drag then follows the mouse until the picked copy's box meets that screw's box. A hit locks
 * input through iscollide and isDrag, shows the animated copy and tweens Tray for 3 seconds,
 * ending in GoBackToPosition, which swaps the screw for its tightened version. Steps 1 to 5 then
 * return the tool and call OpenDrag to unlock input and advance count; step 6 slides the tool away
 * and ends in onComplete, which removes this component.
 */
using UnityEngine ;

[RequireComponent (typeof(BoxCollider))]
public class DragSpinalScrewDriver : MonoBehaviour {
	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the tool and the mouse point at press time, added back on each drag
	/// frame so the tool keeps the spot where it was grabbed instead of snapping its pivot to the
	/// cursor.
	/// </summary>
	private Vector3 offset;
	/// <summary>
	/// Current step, 1 to 6, where step n uses child n-1 of both ScrewAfterPlacing and
	/// ScrewAfterTightening. Only OpenDrag raises it, and the last step never calls OpenDrag, so it
	/// stays at 6 when the sequence ends.
	/// </summary>
	int count= 1 ;
		
		public GameObject Pointer;
		public GameObject ScrewDriverAfterPick;
		public GameObject ScrewAfterPlacing ;
		public GameObject ScrewAfterTightening;
		public GameObject Tray ;
		public GameObject Clamp ;
		public GameObject ScrewDriverAnim ;
		public  GameObject ToolParticle ;
		public  GameObject UpperBone ;
		public  GameObject LowerBone ;
			
		/// <summary>
		/// Stops OnMouseDrag from moving the tool or re-testing the hit once a hit has happened. It
		/// stays true after OpenDrag and is cleared only by the next OnMouseDown that runs while
		/// iscollide is false.
		/// </summary>
		bool isDrag = false ;
		/// <summary>
		/// True from a hit until OpenDrag runs; while set, press and release do nothing, so the
		/// tool cannot be picked up or sent home during the tightening tweens.
		/// </summary>
		bool iscollide = false ;
		
		/// <summary>
		/// Runs only while no hit is pending. It clears isDrag, hides the resting mesh, stops its
		/// Animator in favour of the picked-up copy, and then points the hint at the current screw.
		/// </summary>
		void OnMouseDown()
		{
			if(!iscollide)
			{
				isDrag=false ;
				ToolParticle.SetActive(false) ;
				screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
	    		// The mouse is converted at z 0, the same depth OnMouseDrag uses, so the two
	    		// conversions cancel out. For example, a tool at world x 1.0 and a mouse at world
	    		// x 0.7 give an offset of 0.3, and the tool stays 0.3 to the right of the cursor
	    		// while dragged.
	    		offset = gameObject.transform.position -Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,  0));
				// Pointer keeps this fixed spot only if count is outside 1 to 6; each branch below
				// moves it onto its step's screw.
				Pointer.transform.position = new Vector3(-0.31f,-0.28f,0);
				gameObject.GetComponent<MeshRenderer>().enabled = false ;
				ScrewDriverAfterPick.SetActive(true) ;
				gameObject.GetComponent<Animator>().enabled = false ;
				
				// Each branch places Pointer on the screw for its step: count 1 uses child 0,
				// count 6 uses child 5.
				if(count == 1)
				{
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position ;
				Pointer.SetActive(true) ;
				}
				if(count==2)
				{
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position ;
				Pointer.SetActive(true) ;
				}
				if(count == 3)
				{
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position ;
				Pointer.SetActive(true) ;
				}
				if(count == 4)
				{
				// On each press during step 4, both tool copies are snapped to fixed z angles with
				// a near-zero tween time before the drag begins.
				iTween.RotateTo(ScrewDriverAfterPick ,iTween.Hash("z",0f ,"time",0.001f ) );
				iTween.RotateTo(ScrewDriverAnim ,iTween.Hash("z",150f ,"time",0.001f ) );
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position ;
				Pointer.SetActive(true) ;
				}
				if(count==5)
				{
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position ;
				Pointer.SetActive(true) ;
				}
				if(count == 6)
				{
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position ;
				Pointer.SetActive(true) ;
				}
			}
		}
		
		void OnMouseUp()
		{
			if(!iscollide)
			{
			// A release without a hit tweens the tool back to its rest point (x 0, y -4.0211) over
			// 0.3 s and restores the resting mesh and its Animator.
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			Pointer.SetActive(false) ;
			}
		}
		
		/// <summary>
		/// Called by name when the return tween from GoBackToPosition ends for steps 1 to 5. It
		/// reopens pressing and adds 1 to count, so the next press targets the next screw.
		/// </summary>
		public void OpenDrag()
		{
			iscollide =false ;
			gameObject.GetComponent<Animator>().enabled = true ;
			count= count+1 ;
		}
		
		/// <summary>
		/// Called by name when the 3-second Tray tween started by a hit ends. It silences the tool
		/// sound, then for the current step hides the animated copy, hides child count-1 of
		/// ScrewAfterPlacing and shows the same child of ScrewAfterTightening, and restores the
		/// resting tool. Only one branch matches because count is not changed here; OpenDrag
		/// changes it later, when the return tween finishes.
		/// </summary>
		public void GoBackToPosition()
		{
			gameObject.GetComponent<AudioSource>().enabled = false ;
			if(count == 1)
			{
				ScrewDriverAnim.SetActive(false ) ;
			// The return tween ends by calling OpenDrag on this object; the string must match that
			// method name exactly or the step never advances.
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.0211f, "time", 0.3f ,"oncompletetarget" , gameObject , "oncomplete" , "OpenDrag"));
			ScrewAfterPlacing.transform.GetChild(0).gameObject.SetActive(false) ;
			ScrewAfterTightening.transform.GetChild(0).gameObject.SetActive(true) ;	
			
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			}
			if(count == 2)
			{
				ScrewDriverAnim.SetActive(false ) ;
				ScrewAfterPlacing.transform.GetChild(1).gameObject.SetActive(false) ;
				ScrewAfterTightening.transform.GetChild(1).gameObject.SetActive(true) ;
				
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.0211f, "time", 0.3f ,"oncompletetarget" , gameObject , "oncomplete" , "OpenDrag"));
			
			
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			}
			if(count == 3)
			{
				ScrewDriverAnim.SetActive(false ) ;
			ScrewAfterPlacing.transform.GetChild(2).gameObject.SetActive(false) ;
			ScrewAfterTightening.transform.GetChild(2).gameObject.SetActive(true) ;
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.0211f, "time", 0.3f,"oncompletetarget" , gameObject , "oncomplete" , "OpenDrag" ) );
			
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			}
			if(count == 4)
			{
				ScrewDriverAnim.SetActive(false ) ;
				
			ScrewAfterPlacing.transform.GetChild(3).gameObject.SetActive(false) ;
			ScrewAfterTightening.transform.GetChild(3).gameObject.SetActive(true) ;
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.0211f, "time", 0.3f ,"oncompletetarget" , gameObject , "oncomplete" , "OpenDrag") );
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			}
			if(count == 5)
			{
				ScrewDriverAnim.SetActive(false ) ;
			ScrewAfterPlacing.transform.GetChild(4).gameObject.SetActive(false) ;
			ScrewAfterTightening.transform.GetChild(4).gameObject.SetActive(true) ;
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.0211f, "time", 0.3f , "oncompletetarget" , gameObject , "oncomplete" , "OpenDrag" ) );
			
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			}
			if(count ==6)
			{
				ScrewDriverAnim.SetActive(false ) ;
			ScrewAfterPlacing.transform.GetChild(5).gameObject.SetActive(false) ;
			ScrewAfterTightening.transform.GetChild(5).gameObject.SetActive(true) ;
			// The last step slides the tool off to x -8 instead of sending it home, and it ends in
			// onComplete rather than OpenDrag, so input stays locked and count stays at 6.
			iTween.MoveTo(gameObject,iTween.Hash("x", -8f ,"time", 0.3f
			                                       ,"easetype" , iTween.EaseType.linear
			                                       ,"oncompletetarget" , gameObject,
                                                   "oncomplete" , "onComplete" ));
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			
			ScrewDriverAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			}
		}
		
		/// <summary>
		/// Runs every frame while the button is held after a press on this collider. It moves the
		/// tool to follow the mouse, then tests the picked copy's box against the current screw's
		/// box.
		/// </summary>
		void OnMouseDrag()
		{
			if(isDrag)
				return ;	
				
			//third argument is the distance
			//of your object in z plane.i.e how far you
			//drag the object farther or nearer.
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
			if(count ==1)
			{
				// Bounds.Intersects compares axis-aligned world boxes, so the hit fires on the
				// first frame the two boxes overlap anywhere.
				if (ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(0).GetComponent<BoxCollider>().bounds))
        	 	{
					// The Tray tween acts as a 3-second timer for the tightening animation; its
					// completion calls GoBackToPosition on this object.
					iTween.MoveTo(Tray,iTween.Hash("x", 0f,  "y", -4.09f, "time", 3f , "easetype" , iTween.EaseType.linear,"oncompletetarget" , gameObject , "oncomplete" , "GoBackToPosition" ));
					// Steps 1 to 3 place the animated copy 0.8 left of and 0.25 below the screw;
					// steps 4 to 6 use 0.8 right and 0.15 below. For example, a screw at (1.0,
					// 2.0) puts it at (0.2, 1.75) here and at (1.8, 1.85) in step 4.
					ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position.x - 0.8f, ScrewAfterPlacing.transform.GetChild(0).gameObject.transform.position.y - 0.25f, 0f) ;
					Pointer.SetActive(false) ;
					// The tool sound plays through this object's AudioSource only when
					// GameManager.Instance.isMute is false; GoBackToPosition disables it again.
					if(!GameManager.Instance.isMute)
						gameObject.GetComponent<AudioSource>().enabled = true ;
					ScrewDriverAnim.SetActive(true ) ;
					ScrewDriverAfterPick.SetActive(false) ;
					 // Setting both flags keeps later drag frames from repeating the hit and locks
					 // press and release until OpenDrag runs.
					 iscollide = true ;
					isDrag = true ;
        	 	}
			}
			if(count ==2)
			{
				if (ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(1).GetComponent<BoxCollider>().bounds))
        	 	{
					ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position.x - 0.8f, ScrewAfterPlacing.transform.GetChild(1).gameObject.transform.position.y - 0.25f, 0f) ;
					iTween.MoveTo(Tray,iTween.Hash("x", 0f,  "y", -4.09f, "time", 3f , "easetype" , iTween.EaseType.linear,"oncompletetarget" , gameObject , "oncomplete" , "GoBackToPosition" ));
					Pointer.SetActive(false) ;
					if(!GameManager.Instance.isMute)
						gameObject.GetComponent<AudioSource>().enabled = true ;
					ScrewDriverAnim.SetActive(true ) ;
					ScrewDriverAfterPick.SetActive(false) ;
					 iscollide = true ;
					isDrag = true ;
        	 	}
			}
			if(count ==3)
			{
				if (ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(2).GetComponent<BoxCollider>().bounds))
        	 	{
					ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position.x - 0.8f, ScrewAfterPlacing.transform.GetChild(2).gameObject.transform.position.y - 0.25f, 0f) ;
					iTween.MoveTo(Tray,iTween.Hash("x", 0f,  "y", -4.09f, "time", 3f , "easetype" , iTween.EaseType.linear,"oncompletetarget" , gameObject , "oncomplete" , "GoBackToPosition" ));
					Pointer.SetActive(false) ;
					if(!GameManager.Instance.isMute)
						gameObject.GetComponent<AudioSource>().enabled = true ;
					ScrewDriverAnim.SetActive(true ) ;
					ScrewDriverAfterPick.SetActive(false) ;
					 iscollide = true ;
					isDrag = true ;
        	 	}
			}
			if(count ==4)
			{
				if (ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(3).GetComponent<BoxCollider>().bounds))
        	 	{
					// From step 4 on, the animated copy sits to the right of the screw, matching
					// the z angles set at press time in step 4.
					ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position.x + 0.8f, ScrewAfterPlacing.transform.GetChild(3).gameObject.transform.position.y - 0.15f, 0f) ;
					iTween.MoveTo(Tray,iTween.Hash("x", 0f,  "y", -4.09f, "time", 3f , "easetype" , iTween.EaseType.linear,"oncompletetarget" , gameObject , "oncomplete" , "GoBackToPosition" ));
					Pointer.SetActive(false) ;
					if(!GameManager.Instance.isMute)
						gameObject.GetComponent<AudioSource>().enabled = true ;
					ScrewDriverAnim.SetActive(true ) ;
					ScrewDriverAfterPick.SetActive(false) ;
					 iscollide = true ;
					isDrag = true ;
        	 	}
			}
			if(count ==5)
			{
				if (ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(4).GetComponent<BoxCollider>().bounds))
        	 	{
					ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position.x + 0.8f, ScrewAfterPlacing.transform.GetChild(4).gameObject.transform.position.y - 0.15f, 0f);
					iTween.MoveTo(Tray,iTween.Hash("x", 0f,  "y", -4.09f, "time", 3f , "easetype" , iTween.EaseType.linear,"oncompletetarget" , gameObject , "oncomplete" , "GoBackToPosition" ));
					Pointer.SetActive(false) ;
					if(!GameManager.Instance.isMute)
						gameObject.GetComponent<AudioSource>().enabled = true ;
					ScrewDriverAnim.SetActive(true ) ;
					ScrewDriverAfterPick.SetActive(false) ;
					 iscollide = true ;
					 isDrag = true ;
        	 	}
			}
			if(count ==6)
			{
				if (ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(5).GetComponent<BoxCollider>().bounds))
        	 	{
					ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position.x + 0.8f, ScrewAfterPlacing.transform.GetChild(5).gameObject.transform.position.y - 0.15f, 0f) ;
					iTween.MoveTo(Tray,iTween.Hash("x", 0f,  "y", -4.09f, "time", 3f , "easetype" , iTween.EaseType.linear,"oncompletetarget" , gameObject , "oncomplete" , "GoBackToPosition" ));
					Pointer.SetActive(false) ;
					if(!GameManager.Instance.isMute)
						gameObject.GetComponent<AudioSource>().enabled = true ;
					ScrewDriverAfterPick.SetActive(false) ;
					ScrewDriverAnim.SetActive(true ) ;
					// Only the final hit also turns the two bone objects to z 2 and z 358 degrees
					// over 2 s, tilting them 2 degrees each in opposite directions.
					iTween.RotateTo(UpperBone ,iTween.Hash("z",2f ,"time",2f , "easetype" , iTween.EaseType.linear ) ) ;
					iTween.RotateTo(LowerBone ,iTween.Hash("z",358f ,"time",2f , "easetype" , iTween.EaseType.linear ) ) ;
					 iscollide = true ;
					isDrag = true ;
        	 	}
			}
		}
		
		/// <summary>
		/// Called by name when the last step's slide-out ends. It plays the completion sound unless
		/// muted, shows the particle effect, moves Clamp to y -4 and removes this component, so the
		/// tool no longer reacts to the mouse.
		/// </summary>
		void onComplete()
		{
			if(!GameManager.Instance.isMute)
			SoundEffectHelper.Instance.ToolCompletionSound() ;
			ToolParticle.SetActive(true) ;
			iTween.MoveTo(Clamp,iTween.Hash("y", -4f, "time", 0.3f )) ;
			Destroy(gameObject.GetComponent<DragSpinalScrewDriver>()) ;
		}
}

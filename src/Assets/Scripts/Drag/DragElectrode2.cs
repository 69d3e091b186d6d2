/*
 * Drag-and-drop step for an electrode. Pressing hides both particles, swaps the mesh for
 * ElectrodeAfterPick and shows Pointer at a fixed target, and letting go early tweens the
 * electrode back to its tray. Once its collider overlaps Pointer's, isDrag locks all input. If
 * ElectrodeAfterPick2 is active, a chain of iTween oncomplete callbacks then runs in order:
 * Machine slide, ShowXrayAnim, ShowXrayPointer, RemoveMachine, onComplete. At the same moment
 * isMachine makes Update fade Background in, and onComplete slides the props off, shows NextButton
 * and removes this component.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider ) ) ]
public class DragElectrode2 : MonoBehaviour
{
	private Vector3 screenPoint;
	//offset of mouse position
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
	/// <summary>
	/// Set once the electrode reaches Pointer. From then on every mouse handler returns at once, so
	/// OnMouseUp can no longer pull it back while the snap tween runs.
	/// </summary>
	private bool isDrag = false;
	/// <summary>
	/// Starts the Background fade in Update. It is never cleared, so the fade only stops because
	/// alpha reaches 1 or the component is destroyed.
	/// </summary>
	private bool isMachine = false;
	
	//works on mouse down
	void OnMouseDown ()
	{
		if (!isDrag) {
			BaloonParticle.SetActive(false);
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			//stores offset of mouse position to current object position in 2D and converts into world units
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			// isScene picks between two layouts: the same x and y for Pointer, but z 0 in one and
			// -0.85 in the other.
			if(GameManager.Instance.isScene){
				Pointer.transform.position = new Vector3(0.6686892f,-0.7871631f,0f);
			}else{
				Pointer.transform.position = new Vector3(0.6686892f,-0.7871631f,-0.85f);
			}
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			ElectrodeAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled =false;
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp ()
	{
		// Runs only before placement. It returns the electrode to x 1.5 or 1.1 (by layout), y
		// -4.4, and undoes the visual changes made in OnMouseDown.
		if (!isDrag) {
			if(GameManager.Instance.isScene){
				iTween.MoveTo(gameObject, iTween.Hash("x", 1.5f, "y", -4.4f, "time", 0.3f));
			}else{
				iTween.MoveTo(gameObject, iTween.Hash("x", 1.1f, "y", -4.4f, "time", 0.3f));
			}
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			ElectrodeAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled =true;
			Pointer.SetActive(false);
		}
	}
	
	public void ShowXrayPointer(){
		XrayPointer.SetActive(true);
		if(GameManager.Instance.isScene){
			// Pulses the pointer with ping-pong scaling (1.2 or 0.7 by layout) and names
			// RemoveMachine on this object as the callback.
			iTween.ScaleTo(XrayPointer, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.3f,"easetype",iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
		}else{
			iTween.ScaleTo(XrayPointer, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.3f,"easetype",iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
		}
	}
	
	public void RemoveMachine(){
		// Moves Machine to x -0.3 over 2 s, then calls onComplete, the last link of the chain.
		iTween.MoveTo(Machine, iTween.Hash("x", -0.3f, "time", 2f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
	}
	public void ShowXrayAnim(){
		Xray.SetActive(true);
		// Called from the Machine tween started in OnMouseDrag. It shows Xray, tweens Machine to x
		// -0.3 again over 0.5 s, then calls ShowXrayPointer.
		iTween.MoveTo(Machine, iTween.Hash("x", -0.3f, "time", 0.5f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowXrayPointer"));
	}
	
	//works when click on DragObject and drag
	void OnMouseDrag ()
	{
		if (isDrag) {
			return;
		}
		Vector3 mousePoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		// Adding offset keeps the point that was grabbed under the cursor instead of snapping the
		// object's centre to it.
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (mousePoint) + offset;
		transform.position = mousePos;
		// Placement is an axis-aligned bounds overlap, tested on every drag frame until it
		// succeeds.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (Pointer.GetComponent<BoxCollider>().bounds)) {
			Pointer.SetActive(false);
			iTween.MoveTo(gameObject, iTween.Hash("x", 1f, "y", -1f, "time", 0.3f));
			gameObject.GetComponent<AudioSource>().enabled = true;
			// The x-ray chain starts only if ElectrodeAfterPick2 is already shown. If it is not,
			// the electrode still locks in place at (1, -1), but nothing further follows here.
			if (ElectrodeAfterPick2.activeSelf) {
				iTween.MoveTo(Machine, iTween.Hash("x", -0.3f, "time", 1f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowXrayAnim"));
				isMachine=true;
			}
			isDrag = true;
		}
	}
	
	void Update(){
		if(isMachine){
			// Adds 0.01 alpha per frame and forces RGB to white. From alpha 0 that takes 100
			// frames; after that the check fails and the colour is left alone.
			if(Background.GetComponent<tk2dSprite>().color.a<1f){
				Background.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,Background.GetComponent<tk2dSprite>().color.a+0.01f);
			}
		}
	}
	
	void onComplete ()
	{
		Clock.SetActive (false);
		BaloonParticle.SetActive(true);
		ToolParticle.SetActive (true);
		if(GameManager.Instance.isScene){
			Background.SetActive(false);
			iTween.MoveTo(Machine, iTween.Hash("x", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(ElectrodeAfterPick2, iTween.Hash("x", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(NextButton, iTween.Hash("x", 2.47f, "time", 0.5f,"easetype",iTween.EaseType.linear));
		}else{
			Background.SetActive(false);
			iTween.MoveTo(Machine, iTween.Hash("x", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(ElectrodeAfterPick2, iTween.Hash("x", -8f, "time", 1f,"easetype",iTween.EaseType.linear));
			// Only the layout where isScene is false records isXrayDone on GameManager. Otherwise
			// the two branches match.
			GameManager.Instance.isXrayDone = true;
			iTween.MoveTo(NextButton, iTween.Hash("x", 2.47f, "time", 0.5f,"easetype",iTween.EaseType.linear));
		}
		// Removing the component ends its mouse handling and its Update fade, and leaves the moved
		// objects where the tweens put them.
		Destroy (gameObject.GetComponent<DragElectrode2> ());
	}
}

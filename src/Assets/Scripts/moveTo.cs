/*
 * Positions an object and starts at most one iTween move when it starts, chosen from its flags in
 * a fixed order. On every enable it can reset its local position and slide it off screen. xPos and
 * yPos are offsets for the MoveBy modes and world targets for the MoveTo modes; freezYpos or
 * freezXpos keep one axis fixed.
 */
using UnityEngine;

public class moveTo : MonoBehaviour {
		
	public float CustomXPos;
	public float CustomYPos;		
	public float xPos;
	public float yPos;
	public float time;
	public bool setCustomStartingPosition;
	public bool freezYpos;
	public bool freezXpos;
	
	public bool MoveToFlag;
	public bool MoveByFlag;
	public bool MoveOutOfScreen;
	public bool MoveOutOfScreenRight;
	public bool MoveByFlagInLoop;
	public bool MoveToFlagInLoop;
	void Start () 
	{
		// The custom start position is local, with z forced to 1. OnEnable applies it too and runs
		// before Start on the first activation, so it is set twice then.
		if(setCustomStartingPosition)
		gameObject.transform.localPosition = new Vector3(CustomXPos , CustomYPos, 1);
		
		// Priority is MoveBy, looping MoveBy, looping MoveTo, then MoveTo; freezYpos wins over
		// freezXpos when both are set.
		if(MoveByFlag)
		{
			if(freezYpos)
			{
				iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", 0f,"time", time, "easeType", iTween.EaseType.linear));
			}
			else if(freezXpos)
			{
					iTween.MoveBy(gameObject, iTween.Hash("x", 0f , "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
			}
			else
			{
				iTween.MoveBy(gameObject, iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			}
		}	
		else if(MoveByFlagInLoop)
		{
			if(freezYpos)
			{
				iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", 0f,"time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
			else if(freezXpos)
			{
					iTween.MoveBy(gameObject, iTween.Hash("x", 0f , "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
			else
			{
				iTween.MoveBy(gameObject, iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
		}
		else if(MoveToFlagInLoop)
		{
			if(freezYpos)
			{
				// To hold y, a MoveTo passes the current world y as its target, whereas the MoveBy
				// modes pass an offset of 0.
				iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y,"time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
			else if(freezXpos)
			{
					iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x , "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
		}
		else if(MoveToFlag)
		{
			if(freezYpos)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y,"time", time, "easeType", iTween.EaseType.linear));
			}
			else if(freezXpos)
			{
					iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x , "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			}
		}
	}
	void OnEnable(){
		if(setCustomStartingPosition)
		gameObject.transform.localPosition = new Vector3(CustomXPos , CustomYPos, 1);

		// The two checks are independent, not an else-if chain. Each slide takes 1 second, to x =
		// -10 or x = 5, at the current y.
		if(MoveOutOfScreen)
		iTween.MoveTo(gameObject,iTween.Hash("x",-10f,"y", gameObject.transform.position.y,"time",1f,"easeType",iTween.EaseType.linear));
		
		if(MoveOutOfScreenRight)
		iTween.MoveTo(gameObject,iTween.Hash("x",5f,"y", gameObject.transform.position.y,"time",1f,"easeType",iTween.EaseType.linear));
	}
}

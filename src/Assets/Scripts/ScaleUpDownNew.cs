/*
 * Starts one iTween scale animation on its object, both when it starts and on every later enable,
 * choosing it from the flags in a fixed order. It can also forward a completion message to another
 * object.
 */
using UnityEngine;

public class ScaleUpDownNew : MonoBehaviour {
	
	public float xScale;
	public float yScale;
	public float time;
	public bool ScaleToFlag;
	public bool ScaleByFlag;
	public bool ScaleToOnceFlag;
	/// <summary>
	/// Set at the end of Start. OnEnable runs before Start on the first activation, so this guard
	/// keeps that activation from launching the tween twice.
	/// </summary>
	private bool startActivated;
	
	public bool callFuncOnEnd;
	public string targetFunction;
	public GameObject targetObject;
	
	/// <summary>
	/// The flags are checked in order and the first match wins: ScaleBy ping-pong, one-shot
	/// ScaleTo, one-shot ScaleTo with callback, then looping ScaleTo. ScaleByFlag is passed over
	/// when callFuncOnEnd is set, the last branch ignores callFuncOnEnd, and with no flag set
	/// nothing runs.
	/// </summary>
	void Start () {
        if(ScaleByFlag && !callFuncOnEnd)
        {
            // ScaleBy multiplies the current scale, so an xScale of 1.2 grows it by 20% and
            // ping-pong shrinks it back; ScaleTo instead targets absolute values.
            iTween.ScaleBy(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        }
        else if (ScaleToOnceFlag && !callFuncOnEnd)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));
        }
        else if (ScaleToOnceFlag && callFuncOnEnd)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", this.gameObject ,"oncomplete", "CallTargetFunctionST"));
		}
        else if (ScaleToFlag)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        }
        startActivated = true;
	}
	/// <summary>
	/// Repeats the choice made in Start, so re-enabling the object restarts its animation.
	/// </summary>
	void OnEnable(){
			if(startActivated)
			{
               if(ScaleByFlag && !callFuncOnEnd)
                {
                    iTween.ScaleBy(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
                }
                else if (ScaleToOnceFlag && !callFuncOnEnd)
                {
                    iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));
                }
                else if (ScaleToOnceFlag && callFuncOnEnd)
                {
                    iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "CallTargetFunctionST"));
                }
                else if (ScaleToFlag)
                {
                    iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
                }
			}
	}
	
	/// <summary>
	/// Called by iTween when the one-shot tween ends. SendMessage reaches every script on
	/// targetObject that has a method named targetFunction, and by default logs an error if none
	/// has one.
	/// </summary>
	void CallTargetFunctionST(){
		targetObject.SendMessage(targetFunction);
	}
}

/*
 * Moves this object with one linear iTween tween chosen by inspector flags and can call a named
 * method on another object when a one-shot move ends. Start and OnEnable pick the move through the
 * same six-way chain: plain MoveBy, MoveBy loop, MoveTo loop, plain MoveTo, then MoveBy and MoveTo
 * with an oncomplete hook. The first match wins, and freezYpos beats freezXpos inside each. At the
 * end of a hooked move iTween calls CallTargetFunctionMT on this object, which forwards to
 * targetObject via SendMessage. OnEnable can also snap to a custom local start and then run one of
 * four fixed one-second moves to a set x.
 */
using UnityEngine;

public class BannermoveToNew : MonoBehaviour
{
	/// <summary>
	/// Local start used by OnEnable when setCustomStartingPosition is set; z is set to 1 here.
	/// </summary>
	public float CustomXPos;

	public float CustomYPos;

	/// <summary>
	/// Offset for the MoveBy modes and target position for the MoveTo modes; yPos works the same
	/// way.
	/// </summary>
	public float xPos;

	public float yPos;

	/// <summary>
	/// Seconds per move, and per leg in the pingPong loops; the fixed x moves in OnEnable use 1 s
	/// instead.
	/// </summary>
	public float time;

	public bool setCustomStartingPosition;

	/// <summary>
	/// When set, MoveBy gets a zero y offset and MoveTo targets the current world y; checked before
	/// freezXpos.
	/// </summary>
	public bool freezYpos;

	public bool freezXpos;

	public bool MoveToFlag;

	public bool MoveByFlag;

	public bool MoveOutOfScreen;

	public bool MoveOutOfScreenRight;

	public bool MoveByFlagInLoop;

	public bool MoveToFlagInLoop;

	/// <summary>
	/// Routes MoveByFlag, MoveToFlag and the fixed x moves to the branches that add the oncomplete
	/// hook. The loop branches add no hook whatever this is set to.
	/// </summary>
	public bool callFuncOnEnd;

	/// <summary>
	/// Method name sent to targetObject at the end of a hooked move. SendMessage looks it up by
	/// name at call time, so renaming the receiver's method breaks the link without a compile
	/// error.
	/// </summary>
	public string targetFunction;

	/// <summary>
	/// Must be assigned whenever callFuncOnEnd is set, or the SendMessage call in
	/// CallTargetFunctionMT fails.
	/// </summary>
	public GameObject targetObject;

	private void Start()
	{
		// Chain order matters: with callFuncOnEnd set, the two loop flags are tested before the
		// hooked MoveBy and MoveTo branches. Example: MoveByFlag, MoveToFlagInLoop and
		// callFuncOnEnd all set skip the first branch, fail MoveByFlagInLoop and stop at the
		// looping MoveTo, so no callback is made.
		if (this.MoveByFlag && !this.callFuncOnEnd)
		{
			if (this.freezYpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					0f,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					0f,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
		}
		else if (this.MoveByFlagInLoop)
		{
			// Looping offset move; it is chosen whatever callFuncOnEnd is set to.
			if (this.freezYpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					0f,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					0f,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
		}
		else if (this.MoveToFlagInLoop)
		{
			if (this.freezYpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					base.gameObject.transform.position.y,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					base.gameObject.transform.position.x,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
		}
		else if (this.MoveToFlag && !this.callFuncOnEnd)
		{
			// One-shot absolute move without a hook; a set callFuncOnEnd skips it in favour of the
			// last branch.
			if (this.freezYpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					base.gameObject.transform.position.y,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					base.gameObject.transform.position.x,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
		}
		else if (this.MoveByFlag && this.callFuncOnEnd)
		{
			// Same moves as the plain MoveBy branch, plus oncompletetarget and oncomplete, so
			// iTween calls CallTargetFunctionMT on this object once the move finishes.
			if (this.freezYpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					0f,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					0f,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
		}
		else if (this.MoveToFlag && this.callFuncOnEnd)
		{
			// Hooked absolute move; with freezYpos the y target is the world y read when the tween
			// is created.
			if (this.freezYpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					base.gameObject.transform.position.y,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					base.gameObject.transform.position.x,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
		}
	}

	private void OnEnable()
	{
		// Snaps before any tween is set up, so MoveBy offsets start from the custom spot and
		// frozen MoveTo axes keep its world value.
		if (this.setCustomStartingPosition)
		{
			base.gameObject.transform.localPosition = new Vector3(this.CustomXPos, this.CustomYPos, 1f);
		}
		if (this.MoveByFlag && !this.callFuncOnEnd)
		{
			if (this.freezYpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					0f,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					0f,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
		}
		else if (this.MoveByFlagInLoop)
		{
			if (this.freezYpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					0f,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					0f,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
		}
		else if (this.MoveToFlagInLoop)
		{
			if (this.freezYpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					base.gameObject.transform.position.y,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					base.gameObject.transform.position.x,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
			else
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"loopType",
					iTween.LoopType.pingPong
				}));
			}
		}
		else if (this.MoveToFlag && !this.callFuncOnEnd)
		{
			if (this.freezYpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					base.gameObject.transform.position.y,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					base.gameObject.transform.position.x,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
			else
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear
				}));
			}
		}
		else if (this.MoveByFlag && this.callFuncOnEnd)
		{
			if (this.freezYpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					0f,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					0f,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else
			{
				iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
		}
		else if (this.MoveToFlag && this.callFuncOnEnd)
		{
			if (this.freezYpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					base.gameObject.transform.position.y,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else if (this.freezXpos)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					base.gameObject.transform.position.x,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
			else
			{
				iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
				{
					"x",
					this.xPos,
					"y",
					this.yPos,
					"time",
					this.time,
					"easeType",
					iTween.EaseType.linear,
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"CallTargetFunctionMT"
				}));
			}
		}
		// Unlike the flag chain above, these four branches form one else-if chain, so at most one
		// fixed move runs, and MoveOutOfScreen takes priority over MoveOutOfScreenRight. Whichever
		// runs is started in addition to any move chosen above.
		if (this.MoveOutOfScreen && !this.callFuncOnEnd)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-10f,
				"y",
				base.gameObject.transform.position.y,
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		else if (this.MoveOutOfScreenRight && !this.callFuncOnEnd)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				5f,
				"y",
				base.gameObject.transform.position.y,
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		else if (this.MoveOutOfScreen && this.callFuncOnEnd)
		{
			// Hooked form of the move to x -10: it takes 1 s at the current world y, then iTween
			// calls CallTargetFunctionMT.
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-10f,
				"y",
				base.gameObject.transform.position.y,
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"CallTargetFunctionMT"
			}));
		}
		else if (this.MoveOutOfScreenRight && this.callFuncOnEnd)
		{
			// Hooked form of the move to x 5, reached only when MoveOutOfScreen is not set.
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				5f,
				"y",
				base.gameObject.transform.position.y,
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"CallTargetFunctionMT"
			}));
		}
	}

	/// <summary>
	/// Called by name through iTween's oncomplete; it sends targetFunction to targetObject with no
	/// argument. SendMessage reaches a matching method on every component of targetObject.
	/// </summary>
	public void CallTargetFunctionMT()
	{
		this.targetObject.SendMessage(this.targetFunction);
	}
}

/*
 * When the object starts, runs one iTween scale animation on it with the given x and y values and
 * duration, chosen by flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleUpDown : MonoBehaviour {
	
	public float xScale;
	public float yScale;
	public float time; 
	
	public bool ScaleToFlag;
	public bool ScaleByFlag;
	public bool ScaleToOnceFlag;
	
	void Start () {
		
		// ScaleBy multiplies the current scale by xScale and yScale and ping-pongs. It is checked
		// first, so it wins over the once flag.
		if(ScaleByFlag){
			iTween.ScaleBy(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			
		}
		else if(ScaleToOnceFlag){
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear));
		}
		else{
			// With neither flag set, the object scales to the target and back forever.
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			
		}
		
	}
}

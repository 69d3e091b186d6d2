using UnityEngine;

public class RotationItween : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // pingPong swings z between the starting angle and 180, taking 1 s each way, indefinitely.
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 180f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

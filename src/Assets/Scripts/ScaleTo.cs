/*
 * Pulses the object's x and y scale between ScaleDown and ScaleUp by a fixed Speed step each
 * frame, so the pulse rate depends on frame rate.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour
{
    /// <summary>
    /// The object starts by shrinking. Both flags are flipped together, so only one is set.
    /// </summary>
    private bool isScalein = true;
    private bool isScaleOut;

    public float ScaleUp;
    public float ScaleDown;
    public float Speed;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isScalein)
        {
            // The z scale is forced to 0 on every step.
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - Speed,
                gameObject.transform.localScale.y - Speed,0);
            if (gameObject.transform.localScale.y <= ScaleDown)
            {
                isScalein = false;
                isScaleOut = true;
            }
        }

        // This is not an else, so on the frame the shrink ends, the object also grows by Speed at
        // once. For example, with y 0.55, Speed 0.1 and ScaleDown 0.5, y drops to 0.45 and returns
        // to 0.55.
        if (isScaleOut)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + Speed,
                gameObject.transform.localScale.y + Speed, 0);
            if (gameObject.transform.localScale.x >= ScaleUp)
            {
                isScalein = true;
                isScaleOut = false;
            }
        }

    }
}

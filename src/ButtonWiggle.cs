/*
 * Makes the object wobble by scaling X and Y between 1 and 1.06, with cosine putting Y a quarter
 * cycle behind X.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonWiggle : MonoBehaviour
{
    private float counter;
    private float scaleX;
    private float scaleY;

    void Start()
    {

    }

    void Update()
    {
        counter += 0.01f;
        scaleX = ((Mathf.Sin(counter * 10) + 1) / 2) * 0.06f + 1;
        scaleY = ((Mathf.Cos(counter * 10) + 1) / 2) * 0.06f + 1;

        this.transform.localScale = new Vector3(scaleX, scaleY, 1f);

        // At 10π the sine argument reaches 100π, which is a whole number of periods, so resetting
        // causes no jump.
        if (counter > 10.0f * Mathf.PI)
        {
            counter = 0.0f;
        }
    }
}

/*
 * Jumps the object to random points within the X and Y ranges, once at start and then on a fixed
 * interval.
 */
using UnityEngine;

public class FlashController : MonoBehaviour
{
    public float xRangeMin;
    public float yRangeMin;

    public float xRangeMax;
    public float yRangeMax;

    private Vector3 startPosition;

   void Start()
   {
        // Integer arguments make Random.Range exclude the maximum, so the interval is 1, 2 or 3
        // seconds.
        float changeTime = Random.Range(1, 4);

        // The method is looked up by its name string, so renaming ChangePosition stops the
        // repeats.
        InvokeRepeating("ChangePosition", 0, changeTime);
   }

    void ChangePosition()
    {       
        Vector3 goalPosition      = new Vector3(Random.Range(xRangeMin, xRangeMax), 
                                                Random.Range(yRangeMin, yRangeMax), 
                                                0);
        this.transform.position = goalPosition;
    }
}

/*
 * Removes its own GameObject 3.2 seconds after it starts.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour
{

    void Start()
    {
        Destroy(this.gameObject, 3.2f);
    }
}

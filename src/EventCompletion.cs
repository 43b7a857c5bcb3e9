/*
 * Start and ReverseTween have empty bodies, so calling them does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventCompletion : MonoBehaviour
{
    void Start()
    {

    }

    public void ReverseTween(GameObject star)
    {
    }

}

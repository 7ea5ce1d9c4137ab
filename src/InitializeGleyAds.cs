/*
 * A component whose Start method is empty, so attaching it does nothing.
 */
using UnityEngine;



public class InitializeGleyAds : MonoBehaviour
{
    private void Start()
    {
    }

}

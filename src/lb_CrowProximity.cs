/*
 * Sends CrowIsClose to any collider tagged lb_bird entering this trigger.
 */
using UnityEngine;

public class lb_CrowProximity : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "lb_bird")
        {
            col.SendMessage("CrowIsClose");
        }
    }
}

/*
 * Turns the object each physics step to face the main camera, keeping its starting rotation as an
 * offset.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public Quaternion DefaultRotation { get; private set; }
    // Use this for initialization
    void Start()
    {
        DefaultRotation = gameObject.transform.rotation;
    }

    //update once per physics frame
    void FixedUpdate()
    {
        Vector3 targetVector = Camera.main.transform.position - gameObject.transform.position;
        // The negated vector makes forward point away from the camera.
        gameObject.transform.rotation = Quaternion.LookRotation(-targetVector) * DefaultRotation;
    }
}

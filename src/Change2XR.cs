/*
 * Two seconds after the scene starts, loads the cardboard XR device, enables XR a frame later,
 * then opens the Training scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;


public class Change2XR : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Invoke("StartCoroutineLoadDevice", 2);
    }

    void StartCoroutineLoadDevice()
    {
        StartCoroutine(LoadDevice("cardboard"));
    }

    IEnumerator LoadDevice(string newDevice)
    {
        // Change XR Settings
        XRSettings.LoadDeviceByName(newDevice);
        // The device switch takes effect on the next frame, so XR is enabled only after yielding
        // once.
        yield return null;
        XRSettings.enabled = true;

        // Go To Training Room
        SceneManager.LoadScene("Training");
    }


}

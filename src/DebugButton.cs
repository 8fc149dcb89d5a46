/*
 * Hides the in-game debug console at start and toggles its visibility on each click of the debug
 * button.
 */
using UnityEngine;


public class DebugButton : MonoBehaviour
{
    GameObject ingameDebugConsole;
    public void Start()
    {
        ingameDebugConsole = GameObject.Find("IngameDebugConsole");
        ingameDebugConsole.SetActive(false);
    }

    public void DebugButton_OnClick()
    {
        //toggle debug Console
        ingameDebugConsole.SetActive(!ingameDebugConsole.activeSelf);

    }

}

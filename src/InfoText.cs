/*
 * Shows one of two privacy messages, chosen by whether the application manager's URL contains the
 * development URL, and opens the project or DSGVO page on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        ApplicationManager appManager = GameObject.Find("ApplicationManager").GetComponent<ApplicationManager>();

        Text infoText = GameObject.Find("AppText").GetComponent<Text>();
        // Any URL containing the development address picks the second message, not just an exact
        // match.
        if (appManager.sUrl.Contains(ConfigManager.developURL))
        {
            infoText.text = ConfigManager.privacyMsg2;
        }
        else
        {
            infoText.text = ConfigManager.privacyMsg1;
        }
    }

    public void Website_OnClick()
    {
        Application.OpenURL(ConfigManager.projectURL);
    }

    public void DSGVO_OnClick()
    {
        Application.OpenURL(ConfigManager.dsgvoURL);
    }
    // Update is called once per frame
    void Update()
    {

    }
}

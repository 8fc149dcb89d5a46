using UnityEngine;

/// <summary>
/// Holds the server address the session log is posted to and the trainee code; it lives from the
/// first scene on and survives scene loads.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
    public string sUrl;
    public string sTrainee;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}

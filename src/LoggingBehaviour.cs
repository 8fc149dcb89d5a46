/*
 * Builds one session log as a growing JSON-style string and delivers it at the end. Awake looks up
 * the head tracker and application manager and writes the device, trainee and settings header.
 * Other components record an event by calling AddEvent, appending their own fields, adding
 * CloseEvent and passing the whole text to Add. WriteJSONFile appends the final counts and
 * training duration, saves the string to a file and then posts the same text to the application
 * manager's URL.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System.Text;
using System;
using System.IO;
using UnityEngine.SceneManagement;

public class LoggingBehaviour : MonoBehaviour
{

    HeadPositionManager head;
    ApplicationManager applicationManager;

    public float timer;
    /// <summary>
    /// Numbers events from 1 upward in the order AddEvent is called.
    /// </summary>
    private int eventCount;

    /// <summary>
    /// The whole log so far; CameraObstacleCollision also searches it to avoid logging a collision
    /// twice.
    /// </summary>
    public string loggingJSON = "";
    public string lastEvent = "";

    public static readonly string EVENTTYPE_MOVEMENT = "Movement";
    public static readonly string EVENTTYPE_OBSTACLE = "Obstacle";
    public static readonly string EVENTTYPE_COLLISION = " Collision";
    public static readonly string EVENTTYPE_SETSTART = "SetStart";
    public static readonly string EVENTTYPE_SETSTOP = "SetStop";
    public static readonly string EVENTTYPE_POSITION = "Position";
    public static readonly string JSON_DOWN = "Down";
    public static readonly string JSON_UP = "Up";
    private void Awake()
    {
        head = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();
        applicationManager = GameObject.Find("ApplicationManager").GetComponent<ApplicationManager>();
        Debug.Log("Zugriff auf AppManager: " + applicationManager.sUrl);

        loggingJSON = "";
        StartLogging();

    }


    public void StartLogging()
    {

        string t = "";
        t += "{\"Device\" : [{\n";
        t += "\"AR_Walker_Version\" : \"" + Application.version + "\", \n";
        t += "\"Smartphone_Device\": \"" + SystemInfo.deviceModel + "\", \n";
        t += "\"Android_Version\": \"" + SystemInfo.operatingSystem + "\" \n";
        t += "}],\n";

        t += "\"General\" : [{\n";

        t += "\"Trainee\": \"" + applicationManager.sTrainee + "\",\n";
        t += "\"Application_Start\": \"" + GetDate() + "_" + GetTimestamp() + "\",\n";


        t += "\"Settings\" : [{\n";
        t += "\"Squat Target\" : \"" + ConfigManager.squatTar + "\", \n";
        t += "\"Sidestep Target\" : \"" + ConfigManager.sideTar + "\", \n";
        t += "\"StepUp Target\" : \"" + ConfigManager.stepTar + "\", \n";
        t += "\"Squat Difficulity\" : \"" + ConfigManager.squatDif + "\", \n";
        t += "\"SiteStep Difficulity\" : \"" + ConfigManager.sideDif + "\"\n";
        t += "}],\n";
        Add(t);

    }

    public void Add(string s)
    {
        loggingJSON += s;
    }

    public string AddEvent(string type)
    {
        string t = "";

        // Returns the opening of an event without appending it; the caller adds its fields, closes
        // it with CloseEvent and passes the result to Add. Example: a third call with Movement
        // opens "Event_3" with Type Movement and a nested "Movement" block.
        eventCount++;
        lastEvent = type;
        t += "\"Event_" + eventCount + "\" : [{\n";
        t += "\"Time\": \"" + GetTimestamp() + "\",\n";
        t += "\"Type\" : \"" + type + "\", \n";

        t += "\"" + type + "\" : [{\n";
        return t;
    }




    public string CloseEvent()
    {
        // Closes both the nested type block and the event block opened by AddEvent, followed by a
        // comma for the next entry.
        return "}]}],\n";
    }

    private void OnApplicationFocus(bool focus)
    {

    }


    private void OnApplicationQuit()
    {
        
    }

    public void WriteJSONFile()
    {
        string minutes;
        string seconds;

        // timer holds seconds since this component started, rounded to whole seconds here; 125.7 s
        // gives "02" and "06", shown as 02:06.
        minutes = Mathf.Floor(Mathf.Round(timer) / 60).ToString("00");
        seconds = (Mathf.Round(timer) % 60).ToString("00");

        string s = "\"FinalResults\" : [{\n";
        s += "\"Trainingduration\": \"" + minutes + ":" + seconds + "\",\n";
        s += "\"Squats\": \"" + head.numberOfSquatsDoneTotal + "\",\n";
        s += "\"Sidesteps\": \"" + head.numberOfSideStepsDoneTotal + "\",\n";
        s += "\"StepUps\": \"" + head.numberOfStepUpsDoneTotal + "\"\n";
        s += "}]\n}";

        Add(s);

        string filename = "log_" + GetDate() + "_" + GetTimestamp() + ".json";
        // FileMode.Create overwrites a file of the same name; the file is written before the
        // upload starts, so a local copy exists even if the request fails.
        using (FileStream fs = new FileStream(Path.Combine(Application.persistentDataPath, filename), FileMode.Create))
        using (StreamWriter writer = new StreamWriter(fs))
            writer.Write(loggingJSON);

        StartCoroutine(SendJSONToServer());


    }
    void Update()
    {
        timer += Time.deltaTime;
    }

    IEnumerator SendJSONToServer()
    {

        UnityWebRequest www = new UnityWebRequest(applicationManager.sUrl, "POST");
        byte[] bodyRaw = Encoding.UTF8.GetBytes(loggingJSON);
        www.uploadHandler = new UploadHandlerRaw(bodyRaw);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        UnityWebRequestAsyncOperation operation = www.SendWebRequest();
        // Polls once per frame until the request finishes; a failure is only logged, with no
        // retry.
        while (!operation.isDone) { yield return null; }
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log("Status Code: " + www.responseCode);
        }
        www.Dispose();
        yield return null;

    }

    public string GetDate()
    {
        DateTime t = DateTime.Now;
        // Month and day are padded to two digits; the year is printed in full.
        return t.Year.ToString("00") + "-" + t.Month.ToString("00") + "-" + t.Day.ToString("00");
    }


    public string GetTimestamp()
    {
        DateTime t = DateTime.Now;
        // Pads milliseconds to three digits and the other parts to two; 9 h 5 min 3 s 7 ms gives
        // 09:05:03.007.
        string ms = t.Millisecond.ToString();
        if (ms.Length == 1)
        {
            ms = "00" + ms;
        }
        else if (ms.Length == 2)
        {
            ms = "0" + ms;
        }

        string s = t.Second.ToString();
        if (s.Length == 1)
        {
            s = "0" + s;
        }

        string m = t.Minute.ToString();
        if (m.Length == 1)
        {
            m = "0" + m;
        }

        string h = t.Hour.ToString();
        if (h.Length == 1)
        {
            h = "0" + h;
        }

        return h + ":" + m + ":" + s + "." + ms;
    }
}

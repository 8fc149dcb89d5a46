// The trainee's and the phone's input, one command a line (# starts a comment):
//   tap <object>                            taps a menu button
//   floor <y>                               ARCore finds the floor plane at height y
//   head <x> <y> <z> [<pitch> <yaw> <roll>] the headset's pose (metres, degrees)
//   wait <seconds>                          lets that much game time pass, 60 frames a second
using System;
using System.Globalization;
using System.Linq;
using GoogleARCore.HelloAR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Session
    {
        /// <summary>Creates ApplicationManager once, as the first scene would, and loads StartMenu.</summary>
        public static void Start(string serverUrl, string trainee)
        {
            Host.Reset();
            Scenes.Register();
            ApplicationManager app = new GameObject("ApplicationManager").AddComponent<ApplicationManager>();
            app.sUrl = serverUrl;
            app.sTrainee = trainee;
            SceneManager.LoadScene("StartMenu");
        }

        public static void Run(string line)
        {
            string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            Host.Show("> " + string.Join(" ", words));
            try
            {
                float[] n = words.Skip(1).Select(w => float.Parse(words[0] == "tap" ? "0" : w, CultureInfo.InvariantCulture)).ToArray();
                switch (words[0])
                {
                    case "tap":
                        Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                        if (button == null) Host.Show("nothing to tap: " + words[1]);
                        else button.onClick.Invoke();
                        break;
                    case "floor":
                        HelloARController ar = GameObject.Find("ARCore_Controller")?.GetComponent<HelloARController>();
                        if (ar == null) Host.Show("no AR device looks for a floor now");
                        else ar.floorHeight = n[0];
                        break;
                    case "head":
                        Camera cam = Camera.main;
                        if (cam == null) Host.Show("no headset camera in this scene");
                        else
                        {
                            cam.transform.position = new Vector3(n[0], n[1], n[2]);
                            if (n.Length >= 6) cam.transform.rotation = Quaternion.Euler(n[3], n[4], n[5]);
                        }
                        break;
                    case "wait":
                        Host.Run(n[0]);
                        break;
                    default:
                        Host.Show("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Host.Show("usage: tap <object> | floor <y> | head <x> <y> <z> [<pitch> <yaw> <roll>] | wait <seconds>");
            }
        }
    }
}

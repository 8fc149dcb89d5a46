// The four scenes that Unity would load, built with just the objects, names, tags and components
// that the game's scripts look up, and the buttons wired to the methods they call.
//
// Training: the trainee stands at the origin looking along +z, above three lanes 0.6 m wide
// (x = -0.6, 0, 0.6). Obstacles come from z = 6, pass the Tracker at z = -1 and end at the goals
// at z = -2.5, narrow enough that the middle obstacle meets only its own. The start and stop
// buttons stand to the left and the right, off the straight-ahead gaze.
using UnityEngine;
using UnityEngine.UI;
using GoogleARCore.HelloAR;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            Host.AddScene("StartMenu", StartMenu);
            Host.AddScene("Info", Info);
            Host.AddScene("Change2XR", () => new GameObject("Change2XR").AddComponent<Change2XR>());
            Host.AddScene("Training", Training);
        }

        static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", GameObject parent = null)
        {
            GameObject o = new GameObject(name) { tag = tag };
            o.transform.position = new Vector3(x, y, z);
            o.transform.parent = parent?.transform;
            return o;
        }

        static GameObject Box(this GameObject o, Vector3 size, Vector3 center = default, bool trigger = false)
        {
            Collider box = o.AddComponent<Collider>();
            box.size = size;
            box.center = center;
            box.isTrigger = trigger;
            return o;
        }

        static GameObject With<T>(this GameObject o) where T : Component, new()
        {
            o.AddComponent<T>();
            return o;
        }

        static Button Button(string name) => Make(name).AddComponent<Button>();

        static void StartMenu()
        {
            Make("CountdownText").With<Text>();
            Button start = Button("Startbutton");
            Button info = Button("Infobutton");
            Button debug = Button("Debugbutton");
            Make("IngameDebugConsole");
            start.onClick.AddListener(Make("Canvas").AddComponent<StartButton>().StartButton_OnClick);
            info.onClick.AddListener(info.gameObject.AddComponent<InfoButton>().InfoButton_OnClick);
            debug.onClick.AddListener(debug.gameObject.AddComponent<DebugButton>().DebugButton_OnClick);
        }

        static void Info()
        {
            Make("AppText").With<Text>();
            InfoText text = Make("Canvas").AddComponent<InfoText>();
            Button("Websitebutton").onClick.AddListener(text.Website_OnClick);
            Button("Privacybutton").onClick.AddListener(text.DSGVO_OnClick);
            Button back = Button("Backbutton");
            back.onClick.AddListener(back.gameObject.AddComponent<BackButton>().BackButton_OnClick);
        }

        static Transform Animal(string name) =>
            Host.Prefab(Make(name).Box(new Vector3(0.6f, 2.4f, 1f), new Vector3(0, 1.2f, 0)).With<Animation>()).transform;

        static Transform Bird(string name) =>
            Host.Prefab(Make(name).Box(new Vector3(0.15f, 0.1f, 0.15f), trigger: true).With<Animator>().With<lb_CrowProximity>()).transform;

        static void Training()
        {
            // the phone: AR device, headset camera with the head's trigger box, AR controller
            GameObject device = Make("ARCore Device");
            Make("Main Camera", tag: "MainCamera", parent: device).With<Camera>().With<AudioSource>()
                .Box(new Vector3(0.2f, 0.2f, 0.2f), trigger: true).With<CameraObstacleCollision>();
            Make("ARCore_Controller").With<HelloARController>();
            Make("Point Cloud");

            // the floor detector updates first, so that the head tracker reads this frame's distance
            Make("FloorDetector").With<DetectDistanceToFloor>();
            Make("HeadPositionTracker").With<AudioSource>().With<HeadPositionManager>();
            Make("Logger").With<LoggingBehaviour>();

            // the floor, the lanes and the landing platform follow the calibrated floor
            Make("debugFloor", 0, -1.5f).Box(new Vector3(10, 0, 20)).With<PlayFloorPos>();
            Make("FloorSelect_Left", -0.6f, -1.5f, 2.5f).Box(new Vector3(0.6f, 0, 11)).With<PlayFloorPos>();
            Make("SelectFloor_Mid", 0, -1.5f, 2.5f).Box(new Vector3(0.6f, 0, 11)).With<PlayFloorPos>();
            Make("FloorSelect_Right", 0.6f, -1.5f, 2.5f).Box(new Vector3(0.6f, 0, 11)).With<PlayFloorPos>();
            Make("selected_left", -0.6f).With<SetPosLeft>();
            Make("selected_mid").With<PlayFloorPos>();
            Make("selected_right", 0.6f).With<SetPosLeft>();
            Make("Zaun_Links", -1.2f, 0, 3);
            Make("Zaun_Rechts", 1.2f, 0, 3);
            Make("lb_sparrow", -1f, 0, 3, "lb_bird").Box(new Vector3(0.4f, 0.4f, 0.4f)).With<lb_Bird>();

            // where obstacles come from, pass and end
            Make("ObstacleSpawner", 0, 0, 6).With<AudioSource>();
            Make("ObstacleSpawnerLeft", -0.6f, 0, 6);
            Make("ObstacleSpawnerRight", 0.6f, 0, 6);
            Make("Obstacles", tag: "Obstacles");
            Make("Tracker", 0, -0.5f, -1).Box(new Vector3(3, 4, 0.2f), trigger: true);
            Make("ObstacleGoalLeft", -0.6f, -0.5f, -2.5f).Box(new Vector3(0.2f, 4, 0.2f), trigger: true);
            Make("ObstacleGoal", 0, -0.5f, -2.5f).Box(new Vector3(0.2f, 4, 0.2f), trigger: true);
            Make("ObstacleGoalRight", 0.6f, -0.5f, -2.5f).Box(new Vector3(0.2f, 4, 0.2f), trigger: true);
            foreach (string sound in new[] { "ObstacleAudioPlayer", "cowAudio", "pigAudio", "birdAudio", "goatAudio" })
                Make(sound).With<AudioSource>();

            // the HUD
            Make("HUDImage", tag: "HUDImage").With<RawImage>();
            Make("HUDText", tag: "HUDText").With<Text>();
            Make("numberOfKneeBendsTextHUD").With<Text>();
            Make("numberOfSideStepsTextHUD").With<Text>();
            Make("numberOfStepUpsTextHUD").With<Text>();
            Make("CircleKneebend").With<RawImage>();
            Make("CircleSideStep").With<RawImage>();
            Make("CircleStepUp").With<RawImage>();
            Make("Maennchen").With<RawImage>().With<Adjust_Maennchen_Image>();
            GameObject slider = Make("HeightSlider").With<Slider>();
            Make("Fill", parent: slider).With<Image>();
            slider.With<SliderBehaviour>();
            GameObject kalibHUD = Make("KalibHUD", tag: "KalibHUD");
            Make("KalibText", tag: "KalibText", parent: kalibHUD).With<Text>();
            Make("KalibText2", tag: "KalibText2", parent: kalibHUD).With<Text>();
            Make("KalibImage", tag: "KalibImage", parent: kalibHUD);
            Make("CursorOffHolograms").With<MeshRenderer>();

            // the buttons selected by gaze
            foreach (GameObject b in new[] { Make("startButton", -1.5f, 0, 2), Make("stopButton", 1.5f, 0, 2) })
                b.Box(new Vector3(0.6f, 0.4f, 0.1f)).With<Button>().With<AudioSource>().With<Billboard>();

            GameObject managers = Make("Managers").With<KalibrationHandler>().With<DisplaySelectedFloor>().With<TrainingStopButton>()
                .With<AudioSource>().With<WinConditionHandler>().With<CircleIconsHUD>();
            TriggerButtonWithGaze gaze = managers.AddComponent<TriggerButtonWithGaze>();
            gaze.white = new Material { name = "white" };
            gaze.blue = new Material { name = "blue" };

            // added last: its Start hides the HUD image and the stop button that the others look up
            TrainingStartButton training = managers.AddComponent<TrainingStartButton>();
            training.cow1 = Animal("cow1");
            training.cow2 = Animal("cow2");
            training.pig = Animal("pig");
            training.goat = Animal("goat");
            training.bird1 = Bird("bird1");
            training.bird2 = Bird("bird2");
            training.barrel = Host.Prefab(Make("barrel").Box(new Vector3(1.2f, 0.6f, 1.2f))).transform;
        }
    }
}

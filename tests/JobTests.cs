/*
 * Plays the game end to end under xUnit: each test starts at the start menu or in Training through
 * the statically imported Play helpers, drives it with timed commands such as taps, waits, head
 * and floor moves and gazes, then checks scene names, UI texts, lines printed to Screen and JSON
 * entries in Log. Some tests set Head's static counters directly to reach a state without playing
 * it. Waits add up within a test, so a changed delay in the game shifts every later check.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR;
using Xunit;
using static Play;

/// <summary>One test a job, played through the example's scenes and commands.</summary>
public class JobTests
{
    /// <summary>
    /// Seeds for StartSet: the theories rely on 14 giving three TopBar birds, 3 giving three
    /// BottomBar barrels, and 2 giving one animal in the trainee's lane, or three obstacles when
    /// the head is beside the lanes.
    /// </summary>
    const int BirdSeed = 14, BarrelSeed = 3, AnimalSeed = 2;

    [Fact]
    public void StartMenuCountsDownIntoXR()
    {
        Start();
        Do("tap Startbutton", "wait 0.1");
        Assert.Null(GameObject.Find("Startbutton"));
        Assert.Null(GameObject.Find("Infobutton"));
        Assert.Equal("10", Get<Text>("CountdownText").text);
        // StartMenu must hold until 9.9 s after the tap, and by 10.1 s the countdown must have
        // printed 0 and changed to Change2XR, pinning the change to the ten-second mark within 0.2
        // s.
        Do("wait 9.8");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Contains("text CountdownText: 0", Screen);
        Assert.Equal("Change2XR", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Change2XRLoadsCardboardThenTraining()
    {
        Start();
        // These waits end 12 s after the tap with XR still off; by 12.2 s the cardboard device
        // must be loaded, XR on and Training active.
        Do("tap Startbutton", "wait 10.1", "wait 1.9");
        Assert.False(XRSettings.enabled);
        Do("wait 0.2");
        Assert.Equal("cardboard", XRSettings.loadedDeviceName);
        Assert.True(XRSettings.enabled);
        Assert.Equal("Training", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InfoShowsPrivacyTextLinksAndWayBack()
    {
        Start();
        Do("tap Infobutton", "wait 0.1");
        Assert.Equal(ConfigManager.privacyMsg1, Get<Text>("AppText").text);
        Do("tap Websitebutton", "tap Privacybutton", "tap Backbutton", "wait 0.1");
        Assert.Contains("open " + ConfigManager.projectURL, Screen);
        Assert.Contains("open " + ConfigManager.dsgvoURL, Screen);
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);

        // Start's argument is the address the log is posted to, as the stop test shows with its
        // own server; with the develop server's upload address the info screen must show the
        // second privacy message.
        Start(ConfigManager.developURL + "/upload");
        Do("tap Infobutton", "wait 0.1");
        Assert.Equal(ConfigManager.privacyMsg2, Get<Text>("AppText").text);
    }

    [Fact]
    public void DebugConsoleToggles()
    {
        Start();
        Do("wait 0.1");
        // Find returns only active objects, so a hidden console reads as null just like a missing
        // one; each tap on Debugbutton flips it.
        Assert.Null(GameObject.Find("IngameDebugConsole"));
        Do("tap Debugbutton");
        Assert.NotNull(GameObject.Find("IngameDebugConsole"));
        Do("tap Debugbutton");
        Assert.Null(GameObject.Find("IngameDebugConsole"));
    }

    [Fact]
    public void CalibrationMeasuresHeightFromFloor()
    {
        Start();
        // Training is up by 12.2 s after the tap; the floor command then puts the floor 1.6 below
        // the head, which must be measured as a height of 1.6 m and logged as Size.
        Do("tap Startbutton", "wait 12.3", "floor -1.6", "wait 0.1");
        Assert.Equal("Sie sind ca. 1.6 m groß!", Get<Text>("KalibText2").text);
        Assert.StartsWith(ConfigManager.kalibDoneMsg1 + "4", Get<Text>("KalibText").text);
        Assert.Contains("\"Size\": \"1.6\"", Log);
        // The done flag lags the message: false right after measuring, true 5 s later, by which
        // time the HUD is gone and KalibrationHandler has been taken off Managers.
        Assert.False(Head.kalib.kalibrationDone);
        Do("wait 5");
        Assert.True(Head.kalib.kalibrationDone);
        Assert.Null(GameObject.Find("KalibHUD"));
        Assert.Null(GameObject.Find("Managers").GetComponent<KalibrationHandler>());
    }

    [Fact]
    public void FloorDetectorFollowsHead()
    {
        ToTraining();
        Assert.Equal(1.6f, Get<DetectDistanceToFloor>("FloorDetector").distanceToFloor, 3);
        Do("head 0 -0.5 0", "wait 0.1");
        Assert.Equal(1.1f, Get<DetectDistanceToFloor>("FloorDetector").distanceToFloor, 3);
    }

    [Fact]
    public void GazeStartsSetOnlyAfterTriggerTime()
    {
        ToTraining();
        Gaze("startButton", 1.5f);
        Do("wait 1");
        // A 1.5 s gaze followed by 1 s of waiting must not start the set, while Gaze with no
        // duration must, swapping startButton for stopButton.
        Assert.False(Head.trainingStarted);
        Assert.NotNull(GameObject.Find("startButton"));
        Gaze("startButton");
        Assert.True(Head.trainingStarted);
        Assert.Contains("\"Type\" : \"SetStart\"", Log);
        Assert.Null(GameObject.Find("startButton"));
        Assert.NotNull(GameObject.Find("stopButton"));
    }

    [Theory]
    [InlineData(BirdSeed, "TopBar", "down", "Top")]
    [InlineData(BarrelSeed, "BottomBar", "up", "Bottom")]
    public void BirdAndBarrelWavesFillAllLanes(int seed, string kind, string hint, string position)
    {
        ToTraining();
        StartSet(seed);
        Transform[] wave = Obstacles();
        Assert.Equal(new[] { kind, kind, kind }, wave.Select(o => o.name));
        // The three obstacles sit on the lanes at x -0.6, 0 and 0.6; the hint points down for
        // birds and up for barrels.
        Assert.Equal(new[] { -0.6f, 0, 0.6f }, wave.Select(o => o.position.x));
        Assert.Equal(hint, Get<RawImage>("HUDImage").texture.name);
        Assert.Contains("\"Position\": \"" + position + "\",\n\"Lane\": \"All\"", Log);
    }

    [Theory]
    [InlineData(-0.6f, "LeftBar", "right", "Left")]
    [InlineData(0f, "MidBar", "leftright", "Middle")]
    [InlineData(0.6f, "RightBar", "left", "Right")]
    public void AnimalWaveComesDownTraineesLaneWithHintToFreeSide(float x, string kind, string hint, string lane)
    {
        ToTraining();
        // With the head moved onto a lane, the single animal must come down that lane and the hint
        // must name the free side: right for the left lane, left for the right, leftright for the
        // middle.
        Do(FormattableString.Invariant($"head {x} 0 0"), "wait 0.1");
        StartSet(AnimalSeed);
        Transform animal = Assert.Single(Obstacles());
        Assert.Equal(kind, animal.name);
        Assert.Equal(x, animal.position.x);
        Assert.Equal(hint, Get<RawImage>("HUDImage").texture.name);
        Assert.Contains("\"Lane\": \"" + lane + "\",\n\"Type\": \"Cow\"", Log);
    }

    [Fact]
    public void BesideTheLanesABirdOrBarrelWaveComesInstead()
    {
        ToTraining();
        Do("head 1.2 0 0", "wait 0.1");
        StartSet(AnimalSeed);
        Assert.Equal(3, Obstacles().Length);
    }

    [Theory]
    [InlineData(BirdSeed, 0f)]
    [InlineData(BarrelSeed, -1.23f)]
    public void WaveReachesLaneGoalsAndNextWaveFollows(int seed, float height)
    {
        ToTraining();
        StartSet(seed);
        Transform[] wave = Obstacles();
        Vector3[] last = new Vector3[3];
        Quaternion[] turned = new Quaternion[3];
        // Poses are recorded before each 0.1 s step, and the loop ends once the first obstacle is
        // destroyed and tests false, so last holds each obstacle's pose from its final frame.
        while (wave[0])
        {
            for (int i = 0; i < 3; i++) (last[i], turned[i]) = (wave[i].position, wave[i].rotation);
            Do("wait 0.1");
        }
        // Index 0, 1 and 2 pairs each obstacle with the left, middle and right goal; heights are 0
        // for birds and -1.23 for barrels, to two decimals.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(turned[1].eulerAngles.x, turned[i].eulerAngles.x, 2);
            Assert.Equal(GameObject.Find(new[] { "ObstacleGoalLeft", "ObstacleGoal", "ObstacleGoalRight" }[i]).transform.position.x, last[i].x, 3);
            Assert.InRange(last[i].z, -2.5f, -1.5f);
            Assert.Equal(height, last[i].y, 2);
        }
        Assert.NotEmpty(Obstacles());
    }

    [Fact]
    public void PassingObstacleWithoutHitGivesThumbsUp()
    {
        ToTraining();
        StartSet(BarrelSeed);
        Do("wait 0.5", "head 0 0.2 0", "wait 3");
        int seen = Screen.Length;
        Do("wait 1.5");
        Assert.Contains("show HUDImage", Screen.Substring(seen));
        Assert.Contains("sound ObstacleSpawner", Screen);
        Assert.Equal("thumbs_up", Get<RawImage>("HUDImage").texture.name);
    }

    [Fact]
    public void StayingInAnimalsLaneIsAHitWithReferenceRotation()
    {
        ToTraining();
        StartSet(AnimalSeed);
        // With the head left in the middle lane, the MidBar animal must hit within 4 s; the
        // pattern wants ReferenceRotation five lines after the obstacle name, as the identity
        // quaternion to four decimals.
        Do("wait 4");
        Assert.Contains("image HUDImage: redX", Screen);
        Assert.Contains("\"Type\" : \" Collision\"", Log);
        Assert.Matches("\"Obstacle\": \"MidBar\",(\n.*){5}\n\"ReferenceRotation\": \"\\(0.0000, 0.0000, 0.0000, 1.0000\\)\"", Log);
    }

    [Theory]
    [InlineData(3f, 0)]
    [InlineData(3.8f, 0)]
    [InlineData(6f, 1)]
    public void BarrelUnderHeadIsAHitUnlessSteppedUpWithinLockTime(float stepUpAt, int hits)
    {
        ToTraining();
        StartSet(BarrelSeed);
        // Stepping up 3 or 3.8 s into the set must avoid any BottomBar hit, while stepping up at 6
        // s is too late and must log exactly one.
        Do(FormattableString.Invariant($"wait {stepUpAt}"), "head 0 0.2 0", "wait 2");
        Assert.Equal(hits, Count(Log, "\"Obstacle\": \"BottomBar\""));
    }

    [Fact]
    public void SquatDownAndUpCountTwo()
    {
        ToTraining();
        Do("head 0 -0.5 0", "wait 0.5", "head 0 0 0", "wait 0.5");
        Assert.Equal(2, Head.numberOfSquatsDone);
        Assert.Equal("2", Get<Text>("numberOfKneeBendsTextHUD").text);
        Assert.Contains("\"Type\" : \"Squat\",\n\"Count\": \"1\",\n\"Direction\": \"Down\"", Log);
        Assert.Contains("\"Type\" : \"Squat\",\n\"Count\": \"2\",\n\"Direction\": \"Up\"", Log);
    }

    [Fact]
    public void SideStepCountsAlongTheFacedAxis()
    {
        ToTraining();
        Do("head 0.4 0 0", "wait 0.5");
        Assert.Equal(1, Head.numberOfSideStepsDone);
        // Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0), so after the turn the head faces
        // +x: a 0.4 move along x must not count as a side step, while 0.4 along z must.
        Do("wait 1", "head 0.4 0 0 0 90 0", "wait 0.2", "head 0.8 0 0 0 90 0", "wait 1");
        Assert.Equal(1, Head.numberOfSideStepsDone);
        Do("head 0.8 0 0.4 0 90 0", "wait 0.5");
        Assert.Equal(2, Head.numberOfSideStepsDone);
    }

    [Fact]
    public void StepUpAndDownCountTwo()
    {
        ToTraining();
        Do("head 0 0.2 0", "wait 0.5");
        Assert.Equal(1, Head.numberOfStepUpsDone);
        Do("head 0 0 0", "wait 0.5");
        Assert.Equal(2, Head.numberOfStepUpsDone);
    }

    [Fact]
    public void HudFollowsProgressAndPosture()
    {
        ToTraining();
        Assert.Equal("kreis1", Get<RawImage>("CircleKneebend").texture.name);
        Head.numberOfSquatsDone = ConfigManager.squatTar;
        Do("wait 0.1");
        Assert.Equal("kreis7", Get<RawImage>("CircleKneebend").texture.name);

        foreach ((float y, string figure) in new[] { (-0.5f, "knie"), (-0.3f, "leichtknie"), (0f, "normal"), (0.2f, "stepUp") })
        {
            Do(FormattableString.Invariant($"head 0 {y} 0"), "wait 0.1");
            Assert.Equal(figure, Get<RawImage>("Maennchen").texture.name);
        }
        Do("head 0 -0.5 0", "wait 0.1");
        // The slider must show head height above the floor over the calibrated 1.6 m: (1.6 - 0.5)
        // / 1.6 = 0.6875, to three decimals.
        Assert.Equal(1.1f / 1.6f, Get<Slider>("HeightSlider").value, 3);
    }

    [Fact]
    public void LandingPlatformFollowsLaneAndFencesFollowFloor()
    {
        ToTraining();
        Assert.NotNull(GameObject.Find("selected_mid"));
        // x 0.6 is the right lane and Find sees only active objects, so only the right marker may
        // be shown; the fences must stand 1.05 above the floor at -1.6, at -0.55.
        Do("head 0.6 0 0", "wait 0.1");
        Assert.NotNull(GameObject.Find("selected_right"));
        Assert.Null(GameObject.Find("selected_mid"));
        Assert.Null(GameObject.Find("selected_left"));
        Assert.Equal(1.05f - 1.6f, GameObject.Find("Zaun_Links").transform.position.y, 3);
        Assert.Equal(1.05f - 1.6f, GameObject.Find("Zaun_Rechts").transform.position.y, 3);
    }

    [Fact]
    public void BillboardFacesAwayFromCameraKeepingStartRotation()
    {
        ToTraining();
        Transform button = new GameObject("sign").transform;
        button.position = new Vector3(-1, 1, 3);
        Quaternion start = button.rotation = Quaternion.Euler(0, 90, 0);
        button.gameObject.AddComponent<Billboard>();
        Do("head 0 0.5 -1", "wait 0.1");
        Vector3 away = (button.position - Camera.main.transform.position).normalized;
        // The conjugate of the unit start rotation is its inverse, so multiplying by it strips the
        // start rotation off, and what is left must turn forward to point from the camera to the
        // sign.
        Vector3 turned = (button.rotation * new Quaternion(-start.x, -start.y, -start.z, start.w)) * Vector3.forward;
        Assert.Equal(away.x, turned.x, 3);
        Assert.Equal(away.y, turned.y, 3);
        Assert.Equal(away.z, turned.z, 3);
    }

    [Fact]
    public async Task StopSavesAndPostsLogThenReturnsToMenu()
    {
        // Binding port 0 lets the system pick a free loopback port, which is released at once for
        // the HttpListener to take.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        Task<string> posted = Task.Run(() =>
        {
            HttpListenerContext c = server.GetContext();
            string body = new StreamReader(c.Request.InputStream).ReadToEnd();
            c.Response.Close();
            return body;
        });
        Start("http://127.0.0.1:" + port + "/");
        Do("tap Startbutton", "wait 12.3", "floor -1.6", "wait 6.8");
        StartSet(BirdSeed);
        Do("head 0 0.2 0", "wait 0.5", "head 0 0 0", "wait 0.5");
        string saved = Log;
        Gaze("stopButton");
        Assert.Contains("\"Type\" : \"SetStop\", \n\"SetStop\" : [{\n\"Duration\": \"00:03\",\n\"Squats\": \"0\",\n\"Sidesteps\": \"0\",\n\"StepUps\": \"2\"", Log);
        Assert.Empty(Obstacles());
        Assert.Equal(ConfigManager.stopMsg, Get<Text>("HUDText").text);

        // Files are listed before the 10 s wait, so the single new file afterwards must be the log
        // written on stop, and its text must equal the body the server received.
        Directory.CreateDirectory(DataPath);
        string[] before = Directory.GetFiles(DataPath);
        Do("wait 10");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Assert.False(XRSettings.enabled);
        Assert.Contains("log: Status Code: 200", Screen);
        string file = Assert.Single(Directory.GetFiles(DataPath).Except(before));
        string json = File.ReadAllText(file);
        Assert.Equal(json, await posted);
        JsonElement root = JsonDocument.Parse(json).RootElement;
        Assert.Equal("T-07", root.GetProperty("General")[0].GetProperty("Trainee").GetString());
        Assert.Equal("1.6", root.GetProperty("General")[0].GetProperty("Size").GetString());
        Assert.Equal("2", root.GetProperty("FinalResults")[0].GetProperty("StepUps").GetString());
        Assert.StartsWith(saved, json);
    }

    [Fact]
    public void ReachingAllTargetsWinsAndStopsSet()
    {
        ToTraining();
        Gaze("startButton");
        // Targets are reached in two steps: with squats and side steps alone the set must still
        // run, and only the step-up target added afterwards may end it with the win message,
        // thumbs_up and a SetStop entry.
        Head.numberOfSquatsDone = ConfigManager.squatTar;
        Head.numberOfSideStepsDone = ConfigManager.sideTar;
        Do("wait 0.1");
        Assert.True(Head.trainingStarted);
        Head.numberOfStepUpsDone = ConfigManager.stepTar;
        Do("wait 0.1");
        GameObject hudImage = GameObject.FindGameObjectWithTag("HUDImage");
        Assert.Equal(ConfigManager.winMsg, GameObject.FindGameObjectWithTag("HUDText").GetComponent<Text>().text);
        Assert.True(hudImage.activeSelf);
        Assert.Equal("thumbs_up", hudImage.GetComponent<RawImage>().texture.name);
        Assert.Contains("\"Type\" : \"SetStop\"", Log);
        Assert.False(Head.trainingStarted);
    }

    [Fact]
    public void PositionIsLoggedEveryTwentiethSecond()
    {
        ToTraining();
        int before = Count(Log, "\"Type\" : \"Position\"");
        Do("wait 2");
        // One Position entry every 0.05 s gives 40 in 2 s; the range allows one more or one fewer,
        // depending on where the wait falls in a logging period.
        Assert.InRange(Count(Log, "\"Type\" : \"Position\"") - before, 39, 41);
    }

    [Theory]
    [InlineData("lb_bird", true)]
    [InlineData("Untagged", false)]
    public void CrowTellsOnlyLivingBirdsItIsClose(string tag, bool fliesOff)
    {
        ToTraining();
        GameObject.Find("lb_sparrow").tag = tag;
        StartSet(BirdSeed);
        Do("wait 4");
        Assert.Equal(fliesOff, Screen.Contains("lb_sparrow flies off"));
        Assert.DoesNotContain("error:", Screen);
    }
}

/*
 * Checks game rules through the Play helpers: each test drives a fresh session into training with
 * ToTraining, then scripts head poses, gazes and waits, and asserts on tracker fields, UI widgets,
 * the JSON log or the printed screen. Play's static state is shared, so the assembly runs tests
 * one at a time.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The rules the jobs rest on: bands, bounds and the error paths.</summary>
public class RuleTests
{
    [Theory]
    [InlineData(-3f)]
    [InlineData(-1.2f)]
    public void ImplausibleFloorGivesDefaultHeight(float floor)
    {
        ToTraining(floor);
        // Both floors must be treated as implausible, leaving the default height.
        Assert.Equal(ConfigManager.calibrationDefaultHeight, Head.kalib.calibratedHeight);
        Assert.Contains("\"Size\": \"1.75\"", Log);
    }

    [Fact]
    public void CirclesFollowDoneToTargetBands()
    {
        ToTraining();
        foreach ((int done, string circle) in new[] { (0, "kreis1"), (10, "kreis2"), (36, "kreis3"), (54, "kreis4"), (68, "kreis5"), (81, "kreis6"), (90, "kreis7"), (120, "kreis7") })
        {
            // Setting the count directly skips real step-ups; the short wait lets an update swap
            // the circle image, and 120 checks counts past 90 keep kreis7.
            Head.numberOfStepUpsDone = done;
            Do("wait 0.05");
            Assert.Equal(circle, Get<RawImage>("CircleStepUp").texture.name);
        }
    }

    [Fact]
    public void SquatWithHeadTiltedDoesNotCount()
    {
        ToTraining();
        Do("head 0 -0.5 0 30 0 0", "wait 0.5", "head 0 0 0 0 0 0", "wait 0.5");
        Assert.Equal(0, Head.numberOfSquatsDone);
    }

    [Fact]
    public void SliderClampsHeightRatio()
    {
        ToTraining();
        // Raising the head 0.5 must still stop the slider at 1.2.
        Do("head 0 0.5 0", "wait 0.1");
        Assert.Equal(1.2f, Get<Slider>("HeightSlider").value);
    }

    [Fact]
    public void GazeOnStartDuringSetDoesNothing()
    {
        ToTraining();
        Gaze("startButton");
        Head.numberOfSquatsDone = 3;
        // Selecting again mid-set must not reset the count or log a second SetStart.
        Get<TrainingStartButton>("Managers").OnSelect();
        Assert.Equal(3, Head.numberOfSquatsDone);
        Assert.Equal(1, Count(Log, "\"Type\" : \"SetStart\""));
    }

    [Fact]
    public void UnreachableServerPrintsErrorAndReturnsToMenu()
    {
        ToTraining();
        Gaze("startButton");
        Gaze("stopButton");
        // StudyUrl targets local port 9, where the test expects the upload to be refused.
        Do("wait 10");
        Assert.Contains("log: Connection refused", Screen);
        Assert.DoesNotContain("Status Code", Screen);
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
    }
}

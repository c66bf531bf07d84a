/*
 * xUnit cases that each build a small scene on the stub engine, drive it with Host.Frame, touches,
 * mouse flags and SendMessage, then assert on the scripts' static fields, PlayerPrefs and GUI
 * texts. The constructor empties the engine and the script flags before every case. The helpers
 * build the bike, buttons and colliders the same way example/Program.cs does.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the engine's state is static.
public class ScriptTests {
    public ScriptTests() {
        // Host.Reset leaves the scripts' statics alone, so forward, reverse and isLevelFailed from
        // an earlier case are cleared here by hand.
        Host.Reset();
        Bike_Selection_button_Script.forward = Bike_Selection_button_Script.reverse = false;
        LapTimer.isLevelFailed = false;
    }

    static Collider Thing(string name, string tag = null) => new GameObject(name) { tag = tag }.AddComponent<Collider>();

    static void Hit(Component bike, Collider other) => bike.gameObject.SendMessage("OnTriggerEnter", other);

    static Finish_Line FinishLine() {
        var finishLine = new GameObject("Bike").AddComponent<Finish_Line>();
        finishLine.notificationMassage = new GameObject("Text").AddComponent<GUIText>();
        // One 0.3 s frame runs Start before any hit; the start test expects that frame to have
        // emptied Check_Point and start.
        Host.Frame(0.3f);
        return finishLine;
    }

    static Bike_Selection_button_Script Button(string name, float x) {
        var button = new GameObject(name);
        button.AddComponent<GUITexture>().pixelInset = new Rect(x, 0, 100, 100);
        var script = button.AddComponent<Bike_Selection_button_Script>();
        script.textures = new[] { new Texture2D(), new Texture2D() };
        return script;
    }

    static void Touch(float x) {
        // The touch stays in Input.touches after the frame, so it counts as still held until a
        // test clears the array.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x, 50) } };
        Host.Frame(0.1f);
    }

    [Fact]
    public void AndroidTouchesSetForwardAndReverse() {
        Application.platform = RuntimePlatform.Android;
        var race = Button("race", 0);
        Button("brake", 200);
        // x = 50 lies in race's inset [0, 100) and 250 in brake's [200, 300); the pressed button
        // shows its second texture.
        Touch(50);
        Assert.True(Bike_Selection_button_Script.forward);
        Assert.False(Bike_Selection_button_Script.reverse);
        Assert.Same(race.textures[1], race.guiTexture.texture);
        Touch(250);
        Assert.True(Bike_Selection_button_Script.reverse);
        Input.touches = new Touch[0];
        Host.Frame(0.1f);
        Assert.False(Bike_Selection_button_Script.forward || Bike_Selection_button_Script.reverse);
    }

    [Fact]
    public void EditorClicksOnlySwapTextures() {
        Application.platform = RuntimePlatform.WindowsEditor;
        var race = Button("race", 0);
        Input.mousePosition = new Vector3(50, 50, 0);
        // The frame does not reset the mouse flags, so mouseDown is cleared before mouseUp is
        // raised.
        Input.mouseDown = true;
        Host.Frame(0.1f);
        Assert.Same(race.textures[1], race.guiTexture.texture);
        Input.mouseDown = false;
        Input.mouseUp = true;
        Host.Frame(0.1f);
        Assert.Same(race.textures[0], race.guiTexture.texture);
        Assert.False(Bike_Selection_button_Script.forward || Bike_Selection_button_Script.reverse);
    }

    [Fact]
    public void BridgeFlagFollowsEnterAndExit() {
        var bridge = new GameObject("Bridge");
        bridge.AddComponent<BridgeCollider>();
        var bike = Thing("Bike");
        bridge.SendMessage("OnTriggerEnter", bike);
        Assert.True(BridgeCollider.collided);
        bridge.SendMessage("OnTriggerExit", bike);
        Assert.False(BridgeCollider.collided);
    }

    [Fact]
    public void OnlyTheTerrainFailsTheLevel() {
        var failed = new GameObject("Bike").AddComponent<FailedScript>();
        // Road stands for a collider that must not fail the level; only after Terrain do timeScale
        // and isLevelFailed change.
        Hit(failed, Thing("Road"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(LapTimer.isLevelFailed);
        Hit(failed, Thing("Terrain"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(LapTimer.isLevelFailed);
    }

    [Fact]
    public void StartTriggerSetsAndCollisionClearsStart() {
        PlayerPrefs.SetString("Check_Point", "A");
        PlayerPrefs.SetString("start", "1");
        var finishLine = FinishLine();
        Assert.Equal("", PlayerPrefs.GetString("Check_Point") + PlayerPrefs.GetString("start"));
        var start = Thing("Start");
        Hit(finishLine, start);
        Assert.Equal("1", PlayerPrefs.GetString("start"));
        finishLine.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = start.gameObject });
        Assert.Equal("", PlayerPrefs.GetString("start"));
    }

    [Fact]
    public void CheckPointsAreListedOnceAndAnnouncedForASecond() {
        var finishLine = FinishLine();
        var a = Thing("A", "CheckPoint");
        Hit(finishLine, a);
        Hit(finishLine, Thing("B", "CheckPoint"));
        // The repeated hit on A adds nothing to the list, yet the notification names A again.
        Hit(finishLine, a);
        Assert.Equal("A,B", PlayerPrefs.GetString("Check_Point"));
        Assert.Equal("A Check Point", finishLine.notificationMassage.text);
        // The text lasts one second, since Invoke times count from Host.clock at the hits: it is
        // still shown after 0.5 s and gone after 1.0 s.
        Host.Frame(0.5f);
        Assert.Equal("A Check Point", finishLine.notificationMassage.text);
        Host.Frame(0.5f);
        Assert.Equal("", finishLine.notificationMassage.text);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(2, 2)]
    [InlineData(3, 3)]
    [InlineData(5, 3)]
    public void FinishKeepsTheBestTimeAndStopsTheClock(int stored, int saved) {
        // The cases are (stored, saved): no key gives the lap's 3 s, a better 2 stays, an equal 3
        // stays and a worse 5 becomes 3.
        if (stored > 0) {
            PlayerPrefs.SetInt("time" + LapTimer.currentLevel, stored);
        }
        var finishLine = FinishLine();
        finishLine.gameObject.AddComponent<LapTimer>();
        // LapTimer joins after FinishLine's frame, so its Start and first Update come in the first
        // of these seven 0.5 s frames: 3.5 s, truncated to 3.
        for (int i = 0; i < 7; i++) {
            Host.Frame(0.5f);
        }
        Assert.Equal(3, LapTimer.totTime);
        Hit(finishLine, Thing("Finish", "Finish"));
        Assert.Equal(saved, PlayerPrefs.GetInt("time" + LapTimer.currentLevel, 0));
        Assert.True(LapTimer.isTimeUp && LapTimer.isLevelComp);
        // A 2 s frame after the finish must leave totTime at 3, as isTimeUp now holds the clock.
        Host.Frame(2f);
        Assert.Equal(3, LapTimer.totTime);
    }

    static float ArrowHeading(float goalX) {
        // Each call gets a fresh scene, but LapTimer.currentLevel is not reset, so the caller's
        // level 1 decides which goal stays active.
        Host.Reset();
        var controller = new GameObject("GameController").AddComponent<GameControllerScript>();
        controller.arrowObj = new GameObject("Arrow");
        controller.endPoints = new[] { new GameObject("Goal 0"), new GameObject("Goal 1") };
        // Goal 0 and the arrow both stay at the origin; only Goal 1 moves, to (goalX, 0, 100).
        controller.endPoints[1].transform.position = new Vector3(goalX, 0, 100);
        Host.Frame(0.1f);
        Assert.False(controller.endPoints[0].activeSelf);
        Assert.True(controller.endPoints[1].activeSelf);
        return controller.arrowObj.transform.eulerAngles.y;
    }

    [Fact]
    public void OnlyTheLevelsGoalIsActiveAndTheArrowFollowsIt() {
        LapTimer.currentLevel = 1;
        // Precision 0 rounds both headings to whole degrees, so goals to the left and right of the
        // arrow must still give different headings.
        Assert.NotEqual(ArrowHeading(-50), ArrowHeading(50), 0);
    }

    [Fact]
    public void MarkerSpinsFortyDegreesASecond() {
        var marker = new GameObject("Goal").AddComponent<RotatePoint>();
        // Ten 0.1 s frames make 1 s, so 40°; the 0.25 and 0.75 s frames add another second for
        // 80°, showing that the spin follows deltaTime, not the frame count.
        for (int i = 0; i < 10; i++) {
            Host.Frame(0.1f);
        }
        Assert.Equal(40, marker.transform.eulerAngles.y, 2);
        Host.Frame(0.25f);
        Host.Frame(0.75f);
        Assert.Equal(80, marker.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void WrongWayWarningBlinksUntilTheBikeTurnsBack() {
        var finishLine = FinishLine();
        var seen = new List<string>();
        // Each ride hits its markers in order, then samples the text after each of three 0.3 s
        // frames, so seen ends with twelve texts, three per ride.
        void Ride(params int[] order) {
            foreach (var n in order) {
                Hit(finishLine, Thing(n.ToString(), "wrongpathcheck"));
            }
            for (int i = 0; i < 3; i++) {
                Host.Frame(0.3f);
                seen.Add(finishLine.notificationMassage.text);
            }
        }
        Ride(5, 4);
        Ride(5);
        Ride(54, 1);
        Ride(54);
        var on = "Wrong Side..";
        Assert.Equal(new[] { on, "", on, "", "", "", "", "", "", on, "", on }, seen);
    }

    [Fact]
    public void SetCheckPointRecordsTheCheckPointsName() {
        var setCheckPoint = new GameObject("Bike").AddComponent<Set_Check_Point>();
        setCheckPoint.guitext = new GameObject("Text").AddComponent<GUIText>();
        var a = Thing("A", "CheckPoint");
        Hit(setCheckPoint, a);
        Hit(setCheckPoint, Thing("B", "CheckPoint"));
        Hit(setCheckPoint, a);
        // C has no tag, so it is neither listed nor announced, and the text stays on A.
        Hit(setCheckPoint, Thing("C"));
        Assert.Equal("A,B", PlayerPrefs.GetString("Check_Point"));
        Assert.Equal("A Completed", setCheckPoint.guitext.text);
    }
}

// Does the engine's part for one run: builds the scene the scripts expect, runs frames, sends the
// physics messages of a ride and prints what the scripts left. All the logic is in src/.
using System;
using UnityEngine;

// Returns the object's Collider, which Hit and the bridge messages hand to the scripts as the
// other collider; a null tag leaves the object untagged.
Collider Thing(string name, string tag = null) => new GameObject(name) { tag = tag }.AddComponent<Collider>();

// Set before any frame, as in the touch test, where Android touches set forward and reverse.
Application.platform = RuntimePlatform.Android;
// This also picks the goal and the key: with level 1 the controller leaves Goal 1 (x = 50) active,
// and the best time is kept under "time1".
LapTimer.currentLevel = 1; // as the level menu would
var bike = new GameObject("Bike");
// All four scripts sit on the bike, so each OnTriggerEnter that Hit sends reaches every one of
// them that defines the method.
var finishLine = bike.AddComponent<Finish_Line>();
finishLine.notificationMassage = new GameObject("Notification").AddComponent<GUIText>();
var setCheckPoint = bike.AddComponent<Set_Check_Point>();
setCheckPoint.guitext = new GameObject("CheckPointText").AddComponent<GUIText>();
bike.AddComponent<FailedScript>();
bike.AddComponent<LapTimer>();
var bikeCollider = bike.AddComponent<Collider>();
foreach (var (name, x) in new[] { ("race", 0f), ("brake", 200f) }) {
    var button = new GameObject(name);
    // The insets are 100 by 100 at x 0 and 200, so the touch at (50, 50) below lands on race only.
    button.AddComponent<GUITexture>().pixelInset = new Rect(x, 0, 100, 100);
    button.AddComponent<Bike_Selection_button_Script>().textures = new[] { new Texture2D(), new Texture2D() };
}
var bridge = new GameObject("Bridge");
bridge.AddComponent<BridgeCollider>();
var controller = new GameObject("GameController").AddComponent<GameControllerScript>();
controller.arrowObj = new GameObject("Arrow");
controller.endPoints = new GameObject[2];
for (int i = 0; i < 2; i++) {
    controller.endPoints[i] = new GameObject("Goal " + i);
    controller.endPoints[i].transform.position = new Vector3(i == 0 ? -50 : 50, 0, 100);
    controller.endPoints[i].AddComponent<RotatePoint>();
}
var start = Thing("Start");
var a = Thing("A", "CheckPoint");
var b = Thing("B", "CheckPoint");
var finish = Thing("Finish", "Finish");
var terrain = Thing("Terrain");
var markers = new Collider[4];
for (int i = 1; i < 4; i++) {
    markers[i] = Thing(i.ToString(), "wrongpathcheck");
}

void Run(string step, float seconds = 0.1f) {
    // Frames are 0.1 s long; the 0.01 margin keeps float rounding from adding a frame, so 0.3 s
    // gives three frames and the default gives one.
    for (float t = 0; t < seconds - 0.01f; t += 0.1f) {
        Host.Frame(0.1f);
    }
    var goal = Array.Find(controller.endPoints, g => g.activeSelf);
    Console.WriteLine($"{step}: forward={Bike_Selection_button_Script.forward} reverse={Bike_Selection_button_Script.reverse}"
        + $" bridge={BridgeCollider.collided} notification='{finishLine.notificationMassage.text}' guitext='{setCheckPoint.guitext.text}'"
        + $"\n    Check_Point='{PlayerPrefs.GetString("Check_Point")}' start='{PlayerPrefs.GetString("start")}' time={PlayerPrefs.GetInt("time" + LapTimer.currentLevel, 0)}"
        + $" totTime={LapTimer.totTime} isTimeUp={LapTimer.isTimeUp} isLevelComp={LapTimer.isLevelComp} isLevelFailed={LapTimer.isLevelFailed} timeScale={Time.timeScale}"
        + $" goal='{goal.name}' arrow={controller.arrowObj.transform.eulerAngles.y:0} marker={goal.transform.eulerAngles.y:0}");
}
void Hit(Collider other) => bike.SendMessage("OnTriggerEnter", other);

Run("scene started");
Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(50, 50) } };
Run("race pressed");
Input.touches = new Touch[0];
Run("race released");
bridge.SendMessage("OnTriggerEnter", bikeCollider);
Run("on the bridge");
bridge.SendMessage("OnTriggerExit", bikeCollider);
Run("off the bridge");
foreach (var (step, other) in new[] { ("through Start", start), ("CheckPoint A", a), ("CheckPoint B", b), ("CheckPoint A again", a),
        ("marker 1", markers[1]), ("marker 2", markers[2]), ("marker 3", markers[3]) }) {
    Hit(other);
    Run(step);
}
// Marker 2 after marker 3 is the backwards ride; the two 0.3 s runs print the notification as the
// warning comes and goes.
Hit(markers[2]);
Run("marker 2, backwards", 0.3f);
Run("0.3 s later", 0.3f);
Hit(markers[3]);
Run("marker 3, forward again", 0.3f);
// Five seconds pass on the clock before the finish, so the totTime that the finish stops and saves
// is well above zero.
Run("seconds pass", 5);
Hit(finish);
Run("finish", 2);
// Terrain is the name the failure test fails the level on; it sets timeScale to 0, so later frames
// get a deltaTime of 0.
Hit(terrain);
Run("landed on the terrain");

// The start: the host's part of the engine. It builds the game scene, runs frames and delivers
// contacts and button presses, then prints what the game's scripts changed.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.LoadScene("Game");
var scene = new GameScene();
// The first frame runs every Awake and then every Start. ManagerInGame's Awake loads the saved
// board and shows the rate pop-up unless "Rate" is stored as 1.
Frames(1, 0.02f);

Step("menu opens");
Say($"active: {scene.ActiveCanvases()}; TouchCtrl enabled: {scene.player.GetComponent<TouchCtrl>().enabled}");

Step("settings switches");
scene.start.Settings();
Settings settings = scene.settings;
settings.SoundFXOnOff();
// A default of -1 tells a missing key apart from a stored 0.
Say($"SoundFX off: stored {PlayerPrefs.GetInt("SoundFX", -1)}, volume {AudioListener.volume}, off visual shown {settings.buttons[0].visualOff.activeSelf}");
settings.SoundFXOnOff();
Say($"SoundFX on: stored {PlayerPrefs.GetInt("SoundFX", -1)}, volume {AudioListener.volume}, sounds {Sounds()}");
settings.MusicOnOff();
settings.VibrationsOnOff();
Say($"Music stored {PlayerPrefs.GetInt("Music", -1)}, Vibrations stored {PlayerPrefs.GetInt("Vibrations", -1)}");
scene.start.ExitSettings();
Say($"active: {scene.ActiveCanvases()}");

Step("StartGame (first start)");
scene.start.StartGame();
Say($"active: {scene.ActiveCanvases()}; TouchCtrl enabled: {scene.player.GetComponent<TouchCtrl>().enabled}; sounds {Sounds()}");

Step("the player touches two targets");
GameObject target = GameScene.Make("Target"); target.tag = "Target";
Collider2D targetCollider = target.AddComponent<CircleCollider2D>();
for (int i = 0; i < 2; i++)
{
    // SendMessage calls OnTriggerEnter2D on each of the player's components. CollisionDetect sees
    // the "Target" tag and adds one to scoreValue, so the two passes print 1 and then 2.
    scene.player.SendMessage("OnTriggerEnter2D", targetCollider);
    Say($"scoreValue {scene.collisionDetect.scoreValue}, \"HighScore\" {PlayerPrefs.GetInt("HighScore", 0)}, best text {scene.personalBest.bestScore.text}, sounds {Sounds()}");
}
// One frame wakes and starts the pop-up that the scoring placed under canvasFGGeneral, whose child
// 0 is read next.
Frames(1, 0.02f);
Say($"popup: \"{scene.canvasFGGeneral.transform.GetChild(0).GetComponent<PopUpTextFX>().comboText.text}\" ({scene.canvasFGGeneral.transform.childCount} under the canvas)");
// Sixty frames of 0.02 s come to 1.2 s of unscaled time, past the 1 s length given to the PopUp
// clip.
Frames(60, 0.02f);
Say($"popup after its 1 s clip: {(scene.canvasFGGeneral.transform.childCount == 0 ? "gone" : "still there")}");

Step("a power-up pickup");
GameObject pickupRoot = GameScene.Make("PowerUpRoot");
GameObject pickup = GameScene.Make("PowerUp", pickupRoot);
PowerUpDecider decider = pickup.AddComponent<PowerUpDecider>();
Collider2D pickupCollider = pickup.AddComponent<CircleCollider2D>();
// The decider's choice is made on its first frame, so a frame runs before the flags are read.
Frames(1, 0.02f);
Say($"decider chose pulse {decider.pulsePower}, size {decider.sizePower}, slow motion {decider.slowmoPower}");
// CollisionDetect finds the PowerUpDecider on the collider's object and goes through
// PowerUpActivationScript.self, which the first frame's Awake set.
scene.player.SendMessage("OnTriggerEnter2D", pickupCollider);
PointEffector2D effector = scene.playerCtrlEffectors.GetComponent<PointEffector2D>();
Say($"effect on: forceMagnitude {effector.forceMagnitude}, localScale {scene.playerCtrlEffectors.transform.localScale}, timeScale {Time.timeScale}");
// RunFrame multiplies each frame's seconds by Time.timeScale before adding them to the clock.
// While slow motion holds timeScale under 1, eleven one-second frames therefore advance the clock
// and any WaitForSeconds by less than 11 s.
Frames(11, 1f);
Say($"after 11 s (4.4 s or more in scaled time): pickup {(GameObject.Find("PowerUpRoot") == null ? "removed" : "still there")}");
Frames(30, 1f);
Say($"effect off: forceMagnitude {effector.forceMagnitude}, localScale {scene.playerCtrlEffectors.transform.localScale}, timeScale {Time.timeScale}");

Step("enemies, targets, ring, shadow and effects over frames");
// The multiplier is set before the movers' first frame, so their first velocities already include
// it.
DynamicSize.multiplier = 2f;
GameObject enemy = GameScene.Make("Enemy"); enemy.tag = "Enemy";
Rigidbody2D enemyBody = enemy.AddComponent<Rigidbody2D>();
enemy.AddComponent<CircleCollider2D>();
enemy.AddComponent<MoveEnemiesDynamic>();
GameObject animation = GameScene.Make("Animation");
GameObject moving = GameScene.Make("MovingTarget", animation); moving.tag = "Target";
Rigidbody2D targetBody = moving.AddComponent<Rigidbody2D>();
moving.AddComponent<MoveTargetsDynamic>();
moving.transform.localScale = new Vector3(0.5f, 0.5f, 1);
moving.transform.rotation = new Quaternion(0, 0, 0.38f, 0.92f);
GameObject ring = GameScene.Make("Range", animation);
SpriteRenderer ringSprite = ring.AddComponent<SpriteRenderer>();
RangeScript range = ring.AddComponent<RangeScript>();
ShadowScript shadow = GameScene.Make("Shadow", animation).AddComponent<ShadowScript>();
shadow.offset = 0.1f;
GameObject pfx = GameScene.Make("PFX");
pfx.AddComponent<PFX_SelfDestroy>();
GameObject scoreText = GameScene.Make("ScoreText");
ScoreTextFX scoreTextFX = scoreText.AddComponent<ScoreTextFX>();
scoreTextFX.animator = scoreText.AddComponent<Animator>();
scoreTextFX.animator.clip = new AnimationClip { name = "ScoreText", length = 0.5f };
scoreTextFX.scoreText = scoreText.AddComponent<TextMeshProUGUI>();
scoreTextFX.SetText("+1");
// One frame gives the enemy, target, ring, shadow, effects and score text their Awake and Start.
Frames(1, 0.02f);
Say($"enemy velocity {enemyBody.velocity} (speed 2 x multiplier 2), target velocity {targetBody.velocity} (1.5 x 2)");
Say($"ring scale {ring.transform.localScale}, score text \"{scoreTextFX.scoreText.text}\"");
ring.SendMessage("OnTriggerEnter2D", enemy.GetComponent<CircleCollider2D>());
// The same enemy collider is sent twice, so onTrigger shows how the ring counts a repeated entry.
ring.SendMessage("OnTriggerEnter2D", enemy.GetComponent<CircleCollider2D>());
for (int i = 0; i < 10; i++)
{
    // RunFrame has no physics step, so the host moves the target by its velocity over the 0.1 s
    // frame itself.
    moving.transform.position = moving.transform.position + (Vector3)(targetBody.velocity * 0.1f);
    // Ten frames of 0.1 s make the one second that the PFX and score-text lines below refer to.
    Frames(1, 0.1f);
}
Say($"enemies in ring {range.onTrigger}, ring alpha {ringSprite.color.a:F2}, ring position {ring.transform.position}");
Say($"target at {moving.transform.position}, shadow at {shadow.transform.position}, rotation {shadow.transform.rotation}, scale {shadow.transform.localScale}");
Say($"after 1 s: PFX {(GameObject.Find("PFX") == null ? "gone" : "there")}, score text {(GameObject.Find("ScoreText") == null ? "gone" : "there")}");

Step("a bounce, then another 0.2 s later");
scene.player.SendMessage("OnCollisionEnter2D", new Collision2D());
// The two bounces are 0.2 s apart in frame time.
Frames(1, 0.2f);
scene.player.SendMessage("OnCollisionEnter2D", new Collision2D());
Say($"sounds {Sounds()}");

Step("the player touches a mine");
// The "Enemy" tag sets the static gameOver and calls CheckHighScore, which decides the headline
// and whether the name entry opens.
scene.player.SendMessage("OnTriggerEnter2D", enemy.GetComponent<CircleCollider2D>());
Say($"gameOver {CollisionDetect.gameOver}; headline \"{scene.newHighScoreScript.newHigh.text}\", score {scene.newHighScoreScript.txtHighScorePanel.text}; active: {scene.ActiveCanvases()}");

Step("a name is saved");
scene.newHighScoreScript.txtNameHighScorePanel.text = "ANNA";
// SaveNewScore registers the typed name with the current scoreValue and then hides the name entry.
scene.newHighScorePanel.SaveNewScore();
Say($"\"scoreboard\" {PlayerPrefs.GetString("scoreboard")}; rank of a 1: {ScoreboardManager.GetRankForScore(1)}; active: {scene.ActiveCanvases()}");

Step("back to the menu, the scoreboard, and back");
scene.start.MainMenu();
Say($"MainMenu: active: {scene.ActiveCanvases()}; \"GoBack\" {PlayerPrefs.GetString("GoBack")}");
scene.start.ScoreBoard();
// The scoreboard rows are filled in during this frame, under scoreItemsContainer.
Frames(1, 0.02f);
foreach (int i in Enumerable.Range(0, scene.scoreItemsContainer.childCount))
{
    Transform row = scene.scoreItemsContainer.GetChild(i);
    Say($"row: {string.Join(" | ", Enumerable.Range(0, 3).Select(c => row.GetChild(c).GetComponent<Text>().text))}");
}
Say($"ScoreBoard: active: {scene.ActiveCanvases()}; \"GoBack\" {PlayerPrefs.GetString("GoBack")}");
scene.start.GetGoBackScene();
Say($"back: active: {scene.ActiveCanvases()}; \"GoBack\" {PlayerPrefs.GetString("GoBack")}");
scene.start.GetGoBackScene();
Say($"back again: active: {scene.ActiveCanvases()}");

Step("the rate pop-up is answered");
// No frame runs after AddComponent, so RateThisApp gets no Awake or Start before RateApp is
// called.
RateThisApp rate = scene.ratePopUp.AddComponent<RateThisApp>();
rate.RateApp();
Say($"\"Rate\" {PlayerPrefs.GetInt("Rate", 0)}, opened {Application.openedURL}, pop-up shown {scene.ratePopUp.activeSelf}");

Step("a scene switch and back");
SceneLoadScript sceneLoad = GameScene.Make("SceneLoad").AddComponent<SceneLoadScript>();
PreviousSceneStore store = GameScene.Make("SceneStore").AddComponent<PreviousSceneStore>();
// One frame lets both new scripts run Awake and Start before they are used.
Frames(1, 0.02f);
sceneLoad.LoadScene("Credits");
Say($"\"lastScene\" {PlayerPrefs.GetString("lastScene")}");
sceneLoad.LoadLastScene();
store.ChangeScene("Game");
store.ChangeScene("Credits");
store.LoadLastScene();
store.LoadLastScene();
store.LoadLastScene();
Say($"active scene: {SceneManager.GetActiveScene().name}");

Step("StartGame again resets the round through Retry");
// StartGame reaches ManagerInGame.Retry here. Retry clears gameOver and scoreValue and sets the
// static reTry, so the three targets below count from 0 to 3.
scene.start.StartGame();
Say($"gameOver {CollisionDetect.gameOver}, scoreValue {scene.collisionDetect.scoreValue}, reTry {CollisionDetect.reTry}; active: {scene.ActiveCanvases()}; sounds {Sounds()}");
scene.player.SendMessage("OnTriggerEnter2D", targetCollider);
scene.player.SendMessage("OnTriggerEnter2D", targetCollider);
scene.player.SendMessage("OnTriggerEnter2D", targetCollider);
Say($"three targets: scoreValue {scene.collisionDetect.scoreValue}, \"HighScore\" {PlayerPrefs.GetInt("HighScore", 0)}, sounds {Sounds()}");

Step("the scene is loaded again while reTry is set");
// Engine.Clear drops every object, coroutine and pending destroy and resets the time scale and
// volume. It does not touch static fields or PlayerPrefs, so reTry and the saved scores carry into
// the rebuilt scene.
scene.start.LoadScene("Game");
Engine.Clear();
scene = new GameScene();
Frames(1, 0.02f);
// ManagerInGame's Awake on this first frame reloads the board from PlayerPrefs, which gives the
// entry count printed here.
Say($"active: {scene.ActiveCanvases()}; TouchCtrl enabled: {scene.player.GetComponent<TouchCtrl>().enabled}; board loaded: {ScoreboardManager.scoreBoard.items.Length} entries");

Step("the reset button");
GameScene.Make("Reset").AddComponent<ResetHighScore>().Reset();
Say($"\"HighScore\" present {PlayerPrefs.HasKey("HighScore")}, \"scoreboard\" present {PlayerPrefs.HasKey("scoreboard")}");

// Sounds captures the variable scene rather than its value, so after the rebuild it reads the new
// scene's AudioSource. Clearing the list makes each printout show only the sounds since the
// previous call.
string Sounds()
{
    string played = "[" + string.Join(", ", scene.audio.played) + "]";
    scene.audio.played.Clear();
    return played;
}

static void Frames(int count, float seconds)
{
    // Every frame gets the same unscaled length; Time.timeScale applies inside RunFrame.
    for (int i = 0; i < count; i++) { Engine.RunFrame(seconds); }
}

static void Step(string title) { Console.WriteLine($"\n== {title}"); }

static void Say(string line) { Console.WriteLine("   " + line); }

/*
 * Builds the whole game scene in the constructor: it creates the objects, adds the game's scripts
 * and fills the scripts' reference fields. The GameObject constructor puts each object into the
 * engine's object list at once, but Awake and Start wait for Engine.RunFrame. That lets all the
 * wiring finish before any script runs. The pop-up text and the score row are built and then taken
 * out of the scene as templates, so only their copies ever run. ActiveCanvases reports which of
 * the listed panels are switched on, for the host's printouts.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the objects of the game scene and the references the inspector would set.
/// Clips and art are blank placeholders.
/// </summary>
public class GameScene
{
    public GameObject fgMainMenu, fgGameOverCanvas, fgScoreBoardCanvas, fgSettingsCanvas, bgScore, backMain;
    public GameObject instructionsPanel, ratePopUp, nameEntry, canvasFGGeneral, player, playerCtrlEffectors;
    public ManagerStartScript start;
    public ManagerInGame managerInGame;
    public CollisionDetect collisionDetect;
    public PersonalBest personalBest;
    public NewHighScoreScript newHighScoreScript;
    public NewHighScorePanel newHighScorePanel;
    public Settings settings;
    public AudioSource audio;
    public Transform scoreItemsContainer;

    /// <summary>
    /// Parents with worldPositionStays false, so the child keeps its zero local position instead of
    /// being offset to cancel the parent's position.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null) { gameObject.transform.SetParent(parent.transform, false); }
        return gameObject;
    }

    public GameScene()
    {
        fgMainMenu = Make("MainMenu"); fgGameOverCanvas = Make("GameOverCanvas"); fgScoreBoardCanvas = Make("ScoreBoardCanvas");
        fgSettingsCanvas = Make("SettingsCanvas"); bgScore = Make("ScoreBackground"); backMain = Make("BackMain");
        // The instructions panel and the name entry start hidden, so ActiveCanvases leaves them
        // out until a script shows them.
        instructionsPanel = Make("Instructions"); instructionsPanel.SetActive(false);
        ratePopUp = Make("RatePopUp"); canvasFGGeneral = Make("CanvasFGGeneral");
        // The name entry sits under the game-over canvas, so hiding that canvas also takes the
        // entry out of the hierarchy.
        nameEntry = Make("NameEntry", fgGameOverCanvas); nameEntry.SetActive(false);

        GameObject sound = Make("SoundManager");
        audio = sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.audioSource = audio;
        // PlaySound compares these names with the name it is given and plays every match, so a
        // name missing from this list plays nothing and a duplicated name would play twice.
        soundManager.clips = new[] { "startGame", "highscoreBell", "partyHorn", "ball", "cling" }.Select(n => new AudioClip { name = n }).ToArray();

        player = Make("Player");
        player.AddComponent<TouchCtrl>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<PlayerBounceSound>();
        collisionDetect = player.AddComponent<CollisionDetect>();
        // As a child of the player, the effectors object is deactivated along with the player.
        playerCtrlEffectors = Make("PlayerCtrlEffectors", player);
        PowerUpActivationScript powerUps = playerCtrlEffectors.AddComponent<PowerUpActivationScript>();
        powerUps.pointEffector = playerCtrlEffectors.AddComponent<PointEffector2D>();
        powerUps.playerCtrlEffectors = playerCtrlEffectors;

        GameObject popUp = Make("PopUpText");
        PopUpTextFX popUpTextFX = popUp.AddComponent<PopUpTextFX>();
        popUpTextFX.animator = popUp.AddComponent<Animator>();
        popUpTextFX.animator.clip = new AnimationClip { name = "PopUp", length = 1f };
        popUpTextFX.comboText = popUp.AddComponent<TextMeshProUGUI>();
        // Only copies made by Instantiate run. Their animator and comboText fields are remapped to
        // the copy's own components, because those fields point inside this object.
        Engine.MakePrefab(popUp);

        GameObject manager = Make("Manager");
        personalBest = manager.AddComponent<PersonalBest>();
        // The best-score text is placed under the score background, so it is shown and hidden with
        // that panel.
        personalBest.bestScore = Make("BestScore", bgScore).AddComponent<TextMeshProUGUI>();
        personalBest.collisionDetect = collisionDetect;
        personalBest.popUpTextFX = popUpTextFX;
        personalBest.canvasFGGeneral = canvasFGGeneral;

        managerInGame = manager.AddComponent<ManagerInGame>();
        // The host later prints mover velocities and labels them as these speeds times
        // DynamicSize.multiplier, for example 2 × 2 and 1.5 × 2.
        managerInGame.finalEnemySpeed = 2f;
        managerInGame.finalTargetSpeed = 1.5f;
        managerInGame.instructionsPanel = instructionsPanel;
        managerInGame.ratePopUp = ratePopUp;
        managerInGame.collisionDetect = collisionDetect;
        managerInGame.personalBest = personalBest;

        newHighScorePanel = fgGameOverCanvas.AddComponent<NewHighScorePanel>();
        newHighScoreScript = fgGameOverCanvas.AddComponent<NewHighScoreScript>();
        newHighScoreScript.collisionDetect = collisionDetect;
        newHighScoreScript.newHighScorePanel = newHighScorePanel;
        newHighScoreScript.newHigh = Make("Headline", fgGameOverCanvas).AddComponent<Text>();
        newHighScoreScript.txtHighScorePanel = Make("Score", fgGameOverCanvas).AddComponent<Text>();
        newHighScoreScript.txtNameHighScorePanel = Make("NameField", nameEntry).AddComponent<InputField>();
        newHighScorePanel.fgGameOverCanvas = fgGameOverCanvas;
        newHighScorePanel.nameEntry = nameEntry;
        newHighScorePanel.txtNameHighScorePanel = newHighScoreScript.txtNameHighScorePanel;
        newHighScorePanel.collisionDetect = collisionDetect;
        // OnTriggerEnter2D calls through these two fields on any Target or Enemy contact without a
        // null check. They must be set before the first contact.
        collisionDetect.personalBest = personalBest;
        collisionDetect.newHighScoreScript = newHighScoreScript;

        // PersonalBest, ManagerInGame and ManagerStartScript share the Manager object. The engine
        // visits components in the order they were added, so in each phase they run in that order.
        start = manager.AddComponent<ManagerStartScript>();
        start.managerInGame = managerInGame;
        start.fgMainMenu = fgMainMenu; start.fgGameOverCanvas = fgGameOverCanvas; start.fgScoreBoardCanvas = fgScoreBoardCanvas;
        start.fgSettingsCanvas = fgSettingsCanvas; start.bgScore = bgScore; start.player = player; start.backMain = backMain;

        settings = fgSettingsCanvas.AddComponent<Settings>();
        settings.vibrations = Make("VibrationsRow", fgSettingsCanvas);
        // One Buttons entry per setting, in this order; the host reads buttons[0] as the SoundFX
        // switch.
        settings.buttons = new[] { "SoundFX", "Music", "Vibrations" }.Select(n => new Settings.Buttons
        {
            settingName = n, visualOn = Make(n + "On", fgSettingsCanvas), visualOff = Make(n + "Off", fgSettingsCanvas),
        }).ToArray();

        // The row's three Text children are, in order, Rank, Name and Points. The host reads them
        // by child index 0 to 2.
        GameObject row = Make("ScoreRow");
        foreach (string column in new[] { "Rank", "Name", "Points" }) { Make(column, row).AddComponent<Text>(); }
        Engine.MakePrefab(row);
        scoreItemsContainer = Make("ScoreItems", fgScoreBoardCanvas).transform;
        ScoreboardUI scoreboardUI = fgScoreBoardCanvas.AddComponent<ScoreboardUI>();
        scoreboardUI.scoreItemPrefab = row;
        scoreboardUI.scoreItemsContainer = scoreItemsContainer;

        Make("Spawner").AddComponent<SpawnerPowerUps>();
    }

    public string ActiveCanvases()
    {
        // activeSelf is used rather than activeInHierarchy, so the name entry reports its own flag
        // even while the game-over canvas is hidden.
        var canvases = new[] { fgMainMenu, fgGameOverCanvas, fgScoreBoardCanvas, fgSettingsCanvas, bgScore, backMain, instructionsPanel, ratePopUp, nameEntry };
        return string.Join(", ", canvases.Where(c => c.activeSelf).Select(c => c.name));
    }
}

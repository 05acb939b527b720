/*
 * Gives every test class one base that resets shared static state before each test, then records
 * the clips played by a fresh sound manager as sounds. Make, Frames and Tagged build named
 * objects, step the engine and create tagged colliders to touch. Round wires a player, manager,
 * personal best, high-score check and game-over panel together and steps one short frame before
 * the test acts. Touch and Score then drive play by sending trigger contacts to the player.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared PlayerPrefs and engine state, with a SoundManager.</summary>
public abstract class EngineTest
{
    /// <summary>
    /// This is the same list object the stub AudioSource appends to, so asserts see every clip name
    /// played after construction.
    /// </summary>
    protected readonly List<string> sounds;

    /// <summary>
    /// Statics such as gameOver, reTry, the scoreboard and the size multiplier outlive a test, so
    /// they are reset here before anything is built; otherwise one test's game over or board would
    /// carry into the next.
    /// </summary>
    protected EngineTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        CollisionDetect.gameOver = CollisionDetect.reTry = false;
        ScoreboardManager.scoreBoard = new Scoreboard();
        DynamicSize.multiplier = 1f;
        SoundManager soundManager = Make("Sound").AddComponent<SoundManager>();
        soundManager.audioSource = soundManager.gameObject.AddComponent<AudioSource>();
        // The stub AudioSource records only clip.name, so these five names are all the tests
        // compare against.
        soundManager.clips = new[] { "startGame", "highscoreBell", "partyHorn", "ball", "cling" }.Select(n => new AudioClip { name = n }).ToArray();
        sounds = soundManager.audioSource.played;
    }

    /// <summary>
    /// With false, SetParent keeps the child's local values, so local position and scale set later
    /// are relative to the parent.
    /// </summary>
    protected static GameObject Make(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null) { gameObject.transform.SetParent(parent.transform, false); }
        return gameObject;
    }

    /// <summary>
    /// Steps the engine count times by the same delta, for example Frames(7, 0.1f) runs seven steps
    /// of 0.1 s, 0.7 s in all.
    /// </summary>
    protected static void Frames(int count, float seconds)
    {
        for (int i = 0; i < count; i++) { Engine.RunFrame(seconds); }
    }

    /// <summary>
    /// The object is named and tagged alike and carries a bare collider, standing in for the other
    /// party of a trigger contact.
    /// </summary>
    protected static Collider2D Tagged(string tag)
    {
        GameObject gameObject = Make(tag);
        gameObject.tag = tag;
        return gameObject.AddComponent<CircleCollider2D>();
    }

    /// <summary>The player, manager, personal best, power-ups and game-over panel, joined as the scene joins them.</summary>
    protected class Round
    {
        public CollisionDetect player;
        public ManagerInGame manager;
        public PersonalBest best;
        public NewHighScoreScript check;
        public NewHighScorePanel panel;
        public GameObject effectors, canvasFG;

        public Round()
        {
            // The panel starts inactive, so a test can check that a game over is what shows it.
            GameObject gameOver = Make("GameOver");
            gameOver.SetActive(false);
            player = Make("Player").AddComponent<CollisionDetect>();
            // Effectors sits under the player; power-up tests read its scale and its
            // PointEffector2D.
            effectors = Make("Effectors", player.gameObject);
            PowerUpActivationScript powerUps = effectors.AddComponent<PowerUpActivationScript>();
            powerUps.pointEffector = effectors.AddComponent<PointEffector2D>();
            powerUps.playerCtrlEffectors = effectors;

            GameObject popUp = Make("PopUp");
            PopUpTextFX popUpTextFX = popUp.AddComponent<PopUpTextFX>();
            popUpTextFX.comboText = popUp.AddComponent<TextMeshProUGUI>();
            popUpTextFX.animator = popUp.AddComponent<Animator>();
            // The Animator stub reports clip info only when a clip is set, so the pop-up is given
            // a one-second clip.
            popUpTextFX.animator.clip = new AnimationClip { length = 1f };
            Engine.MakePrefab(popUp);
            canvasFG = Make("CanvasFG");
            best = Make("Best").AddComponent<PersonalBest>();
            best.bestScore = best.gameObject.AddComponent<TextMeshProUGUI>();
            best.collisionDetect = player;
            best.popUpTextFX = popUpTextFX;
            best.canvasFGGeneral = canvasFG;

            manager = Make("Manager").AddComponent<ManagerInGame>();
            manager.ratePopUp = Make("Rate");
            manager.instructionsPanel = Make("Instructions");
            manager.instructionsPanel.SetActive(false);
            manager.collisionDetect = player;
            manager.personalBest = best;

            panel = gameOver.AddComponent<NewHighScorePanel>();
            panel.fgGameOverCanvas = gameOver;
            panel.nameEntry = Make("NameEntry", gameOver);
            panel.txtNameHighScorePanel = panel.nameEntry.AddComponent<InputField>();
            panel.collisionDetect = player;
            check = Make("Check").AddComponent<NewHighScoreScript>();
            check.collisionDetect = player;
            check.newHighScorePanel = panel;
            check.newHigh = check.gameObject.AddComponent<Text>();
            check.txtHighScorePanel = Make("Score").AddComponent<Text>();
            check.txtNameHighScorePanel = panel.txtNameHighScorePanel;
            // These links back from the player are set last, once both the best and the check
            // exist.
            player.personalBest = best;
            player.newHighScoreScript = check;
            Frames(1, 0.02f);
        }

        /// <summary>
        /// Delivers the contact by message, as the host delivers physics contacts.
        /// </summary>
        public void Touch(Collider2D other) { player.gameObject.SendMessage("OnTriggerEnter2D", other); }

        /// <summary>
        /// Sends points contacts to one new Target-tagged collider, so Score(45) touches it 45
        /// times.
        /// </summary>
        public void Score(int points)
        {
            Collider2D target = Tagged("Target");
            for (int i = 0; i < points; i++) { Touch(target); }
        }
    }
}

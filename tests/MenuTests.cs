/*
 * Checks the menu controller, the settings switches, the rate prompt and scene switching by
 * calling their public handlers. Menu builds a ManagerStartScript linked to a Round, stores GoBack
 * and steps one frame; Switches builds a Settings with three on/off visual pairs. Each test then
 * asserts which objects are active and what PlayerPrefs, the listener volume, the opened URL or
 * the active scene name hold.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Menu screens, settings switches, the rate prompt, scene switching.</summary>
public class MenuTests : EngineTest
{
    /// <summary>
    /// GoBack is stored before the first frame; the first test asserts the key is gone once that
    /// frame has run.
    /// </summary>
    ManagerStartScript Menu(Round round)
    {
        ManagerStartScript menu = Make("Start").AddComponent<ManagerStartScript>();
        menu.managerInGame = round.manager;
        menu.fgMainMenu = Make("MainMenu");
        menu.fgGameOverCanvas = Make("GameOver");
        menu.fgScoreBoardCanvas = Make("ScoreBoard");
        menu.fgSettingsCanvas = Make("Settings");
        menu.bgScore = Make("BgScore");
        menu.backMain = Make("BackMain");
        menu.player = Make("Player");
        menu.player.AddComponent<TouchCtrl>();
        PlayerPrefs.SetString("GoBack", "MainMenu");
        Frames(1, 0.02f);
        return menu;
    }

    [Fact]
    public void MenuOpensStartsPlayAndNavigatesBack()
    {
        ManagerStartScript menu = Menu(new Round());
        Assert.True(menu.fgMainMenu.activeSelf);
        Assert.False(menu.player.GetComponent<TouchCtrl>().enabled);
        Assert.False(PlayerPrefs.HasKey("GoBack"));

        menu.StartGame();
        Assert.False(menu.fgMainMenu.activeSelf);
        Assert.True(menu.bgScore.activeSelf && ManagerInGame.self.instructionsPanel.activeSelf);
        Assert.True(menu.player.GetComponent<TouchCtrl>().enabled);
        // StartGame plays exactly one clip, the start sound.
        Assert.Equal(new[] { "startGame" }, sounds);

        menu.Settings();
        Assert.True(menu.fgSettingsCanvas.activeSelf && !menu.fgMainMenu.activeSelf);
        menu.ExitSettings();
        Assert.True(menu.fgMainMenu.activeSelf && !menu.fgSettingsCanvas.activeSelf);

        // ScoreBoard followed by GetGoBackScene returns to the main menu and stores GameOver as
        // the next place to go back to, so the second GetGoBackScene below opens the game-over
        // canvas.
        menu.ScoreBoard();
        menu.GetGoBackScene();
        Assert.True(menu.fgMainMenu.activeSelf && !menu.fgScoreBoardCanvas.activeSelf);
        Assert.False(menu.fgGameOverCanvas.activeSelf);
        Assert.Equal("GameOver", PlayerPrefs.GetString("GoBack"));
        menu.GetGoBackScene();
        Assert.True(menu.fgGameOverCanvas.activeSelf && !menu.fgMainMenu.activeSelf);

        menu.LoadScene("Game");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RetryOpensStraightIntoPlayAndLaterStartsResetTheRound()
    {
        // With reTry set before the round and menu exist, the first frame skips the main menu and
        // goes straight into play.
        CollisionDetect.reTry = true;
        var round = new Round();
        ManagerStartScript menu = Menu(round);
        Assert.False(menu.fgMainMenu.activeSelf);
        Assert.True(menu.bgScore.activeSelf && menu.player.GetComponent<TouchCtrl>().enabled);

        menu.StartGame();
        // One point then a game over: the next StartGame clears gameOver and brings the score from
        // 1 back to 0.
        round.Score(1);
        CollisionDetect.gameOver = true;
        menu.StartGame();
        Assert.False(CollisionDetect.gameOver);
        Assert.Equal(0, round.player.scoreValue);
    }

    /// <summary>
    /// The loop writes slots 0 to 2, so buttons must already hold at least three; by the asserts, 0
    /// is sound effects, 1 music and 2 vibrations.
    /// </summary>
    Settings Switches()
    {
        Settings settings = Make("Settings").AddComponent<Settings>();
        settings.vibrations = Make("Vibrations");
        foreach (int i in new[] { 0, 1, 2 })
        {
            settings.buttons[i] = new Settings.Buttons { visualOn = Make("On" + i), visualOff = Make("Off" + i) };
        }
        Frames(1, 0.02f);
        return settings;
    }

    [Fact]
    public void SwitchesStartOnAndToggleStoredValues()
    {
        Settings settings = Switches();
        Assert.True(settings.buttons[0].visualOn.activeSelf && settings.vibrations.activeSelf);

        // Each toggle changes the stored 0 or 1 and the listener volume together: off gives (0,
        // 0f), on gives (1, 1f). The first two toggles together play one cling.
        settings.SoundFXOnOff();
        Assert.Equal((0, 0f, true), (PlayerPrefs.GetInt("SoundFX", -1), AudioListener.volume, settings.buttons[0].visualOff.activeSelf));
        settings.SoundFXOnOff();
        Assert.Equal((1, 1f, true), (PlayerPrefs.GetInt("SoundFX", -1), AudioListener.volume, settings.buttons[0].visualOn.activeSelf));
        Assert.Equal(new[] { "cling" }, sounds);
        settings.SoundFXOnOff();
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt("SoundFX", -1), AudioListener.volume));

        settings.MusicOnOff();
        settings.VibrationsOnOff();
        settings.VibrationsOnOff();
        // Music toggled once from its on default gives 0; vibrations toggled twice comes back to
        // 1.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Music", -1), PlayerPrefs.GetInt("Vibrations", -1)));
        Assert.True(settings.buttons[1].visualOff.activeSelf && settings.buttons[2].visualOn.activeSelf);
    }

    [Fact]
    public void StoredOffIsShownAndIPhoneHidesVibrations()
    {
        // Stored values win over the on default: SoundFX 0 shows the off visual and mutes the
        // listener. On IPhonePlayer the vibrations row is hidden and its setting reads false,
        // while the stored 1 stays as it was.
        PlayerPrefs.SetInt("SoundFX", 0);
        PlayerPrefs.SetInt("Vibrations", 1);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Settings settings = Switches();
        Assert.True(settings.buttons[0].visualOff.activeSelf);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(settings.vibrations.activeSelf);
        Assert.False(settings.buttons[2].setting);
        Assert.Equal(1, PlayerPrefs.GetInt("Vibrations", -1));
    }

    [Fact]
    public void EitherAnswerClosesTheRatePopUpForGood()
    {
        var round = new Round();
        // The prompt shows while Rate is unset.
        Assert.True(round.manager.ratePopUp.activeSelf);
        round.manager.ratePopUp.AddComponent<RateThisApp>().NoThanks();
        Assert.Equal(1, PlayerPrefs.GetInt("Rate", 0));
        Assert.Null(Application.openedURL);
        Assert.False(round.manager.ratePopUp.activeSelf);

        // After clearing Rate, RateApp opens a market address, and a Round built afterwards starts
        // with the prompt already hidden.
        PlayerPrefs.DeleteKey("Rate");
        round = new Round();
        round.manager.ratePopUp.AddComponent<RateThisApp>().RateApp();
        Assert.StartsWith("market://details?id=", Application.openedURL);
        Assert.False(new Round().manager.ratePopUp.activeSelf);
    }

    [Fact]
    public void ScenesSwitchAndReturn()
    {
        // The stub scene manager only records names. Loading Game, then running a frame with a
        // second SceneLoadScript, leaves Menu stored as lastScene, and LoadLastScene goes back to
        // it.
        SceneManager.LoadScene("Menu");
        SceneLoadScript load = Make("Load").AddComponent<SceneLoadScript>();
        load.LoadScene("Game");
        Make("LoadInGame").AddComponent<SceneLoadScript>();
        Frames(1, 0.02f);
        Assert.Equal("Menu", PlayerPrefs.GetString("lastScene"));
        load.LoadLastScene();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        // Each LoadLastScene goes to the scene just left: from Menu, Game then back gives Menu,
        // Credits then back gives Menu, and one more call swaps back to Credits.
        PreviousSceneStore store = Make("Store").AddComponent<PreviousSceneStore>();
        store.ChangeScene("Game");
        store.LoadLastScene();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        store.ChangeScene("Credits");
        store.LoadLastScene();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        store.LoadLastScene();
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }
}

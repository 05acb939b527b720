/*
 * Plays whole rounds through the Round harness and checks scoring, power-ups, game over, retry,
 * the scoreboard and the personal best. Board seeds the static scoreboard directly, while other
 * tests store scoreboard JSON in PlayerPrefs first. Score and Touch drive play with trigger
 * contacts, and Frames advances time for the power-up timers and the pickup's lifetime. Results
 * are read back from object state, stored preferences and recorded sounds.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A round, its headline, the scoreboard, the personal best, reset, power-ups.</summary>
public class RoundTests : EngineTest
{
    /// <summary>
    /// Names follow position: Board(50, 40, 30) gives P1 50, P2 40 and P3 30, which the headline
    /// cases use to tell which entry moved down.
    /// </summary>
    static void Board(params int[] scores)
    {
        ScoreboardManager.scoreBoard.items = scores.Select((s, i) => new ScoreboardItem("P" + (i + 1), s)).ToArray();
    }

    [Fact]
    public void RoundScoresTakesPowerUpEndsAndRetries()
    {
        var round = new Round();
        round.Score(2);
        PowerUpDecider pickup = Make("PowerUp").AddComponent<PowerUpDecider>();
        pickup.sizePower = true;
        // Touching a pickup with sizePower set halves the effectors' scale to 0.5.
        round.Touch(pickup.gameObject.AddComponent<CircleCollider2D>());
        Assert.Equal(0.5f, round.effectors.transform.localScale.x);

        round.Touch(Tagged("Enemy"));
        Assert.True(CollisionDetect.gameOver);
        Assert.True(round.panel.fgGameOverCanvas.activeSelf);

        // Retry clears gameOver, sets reTry, zeroes the score and brings the scale back to 1.
        round.manager.Retry();
        Assert.False(CollisionDetect.gameOver);
        Assert.True(CollisionDetect.reTry);
        Assert.Equal(0, round.player.scoreValue);
        Assert.Equal(1f, round.effectors.transform.localScale.x);
    }

    /// <summary>
    /// Each case gives the board, the final score, the headline, the text left in the name box and
    /// whether the entry row shows. A score that takes a place shows the name it pushes down: 45
    /// against 50, 40, 30 is 2nd, so the box reads P2. With fewer than three entries nothing is
    /// pushed down and the typed text stays. Tying third place at 30 does not qualify: the headline
    /// is SCORE and there is no entry row.
    /// </summary>
    [Theory]
    [InlineData(new[] { 50, 40, 30 }, 45, "NEW  2ND!", "P2", true)]
    [InlineData(new[] { 50, 40, 30 }, 60, "NEW  HIGHSCORE!", "P1", true)]
    [InlineData(new[] { 50, 40, 30 }, 35, "NEW  3RD!", "P3", true)]
    [InlineData(new[] { 50, 40 }, 10, "NEW  3RD!", "typed", true)]
    [InlineData(new int[0], 1, "NEW  HIGHSCORE!", "typed", true)]
    [InlineData(new[] { 50, 40, 30 }, 30, "SCORE", "typed", false)]
    public void GameOverHeadlineNamesTheEntryPushedDown(int[] scores, int score, string headline, string name, bool entryOpen)
    {
        var round = new Round();
        Board(scores);
        // Set before play, so cases that push nobody down can be seen leaving it as typed.
        round.panel.txtNameHighScorePanel.text = "typed";
        round.Score(score);
        round.Touch(Tagged("Enemy"));
        Assert.Equal(headline, round.check.newHigh.text);
        Assert.Equal(name, round.panel.txtNameHighScorePanel.text);
        Assert.True(round.panel.fgGameOverCanvas.activeSelf);
        Assert.Equal(entryOpen, round.panel.nameEntry.activeSelf);
    }

    [Fact]
    public void SavedNameJoinsTheStoredBoardAndIsListed()
    {
        PlayerPrefs.SetString("scoreboard", "{\"items\":[{\"score\":50,\"playerName\":\"A\"},{\"score\":40,\"playerName\":\"B\"},{\"score\":30,\"playerName\":\"C\"}]}");
        var round = new Round();
        round.Score(45);
        round.Touch(Tagged("Enemy"));
        round.panel.txtNameHighScorePanel.text = "ZED";
        round.panel.SaveNewScore();
        Assert.False(round.panel.nameEntry.activeSelf);
        // Saving 45 as ZED puts it second and drops C, keeping three entries, written back with
        // score before playerName.
        Assert.Equal("{\"items\":[{\"score\":50,\"playerName\":\"A\"},{\"score\":45,\"playerName\":\"ZED\"},{\"score\":40,\"playerName\":\"B\"}]}",
            PlayerPrefs.GetString("scoreboard"));

        // The row prefab has three Text children in column order; after a frame the UI builds one
        // row per stored entry, and the second reads 2, ZED, 45.
        GameObject row = Make("Row");
        foreach (string column in new[] { "Rank", "Name", "Score" }) { Make(column, row).AddComponent<Text>(); }
        Engine.MakePrefab(row);
        ScoreboardUI ui = Make("Scoreboard").AddComponent<ScoreboardUI>();
        ui.scoreItemPrefab = row;
        ui.scoreItemsContainer = Make("Container").transform;
        Frames(1, 0.02f);
        Transform second = ui.scoreItemsContainer.GetChild(1);
        Assert.Equal(3, ui.scoreItemsContainer.childCount);
        Assert.Equal(new[] { "2", "ZED", "45" }, Enumerable.Range(0, 3).Select(i => second.GetChild(i).GetComponent<Text>().text));
    }

    [Fact]
    public void RankCountsStoredScoresAtOrAboveIt()
    {
        Board(50, 40, 30);
        // Rank is one plus the stored scores at or above it: 40 has 50 and 40, so 3; 10 has all
        // three, so 4.
        Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { 60, 45, 40, 10 }.Select(ScoreboardManager.GetRankForScore));
    }

    [Fact]
    public void RegisterKeepsThreeDescendingWithAnEqualScoreAfterTheOldOne()
    {
        Board(50, 40, 30);
        // A 30 equal to the last entry goes after it and falls off the three-entry board; 70 goes
        // first and pushes P3 out. Reloading gives the same scores, so the new board was also
        // stored.
        ScoreboardManager.RegisterNewScore("NEW", 30);
        ScoreboardManager.RegisterNewScore("TOP", 70);
        Assert.Equal(new[] { "TOP", "P1", "P2" }, ScoreboardManager.scoreBoard.items.Select(i => i.playerName));
        ScoreboardManager.LoadScoreboard();
        Assert.Equal(new[] { 70, 50, 40 }, ScoreboardManager.scoreBoard.items.Select(i => i.score));
    }

    [Fact]
    public void PersonalBestRisesPastATieWithOnePopupARound()
    {
        // With a stored best of 1, scoring 1 only ties it and stays silent; reaching 3 stores and
        // shows 3, rings bell and horn, and adds one New High Score! pop-up under CanvasFG.
        PlayerPrefs.SetInt("HighScore", 1);
        var round = new Round();
        Assert.Equal("1", round.best.bestScore.text);
        round.Score(1);
        Assert.Empty(sounds);
        round.Score(2);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore", 0));
        Assert.Equal("3", round.best.bestScore.text);
        Assert.Equal(new[] { "highscoreBell", "partyHorn" }, sounds);
        Assert.Equal("New High Score!", round.canvasFG.transform.GetChild(0).GetComponent<PopUpTextFX>().comboText.text);

        // After Retry a new best of 4 adds one more pair of sounds and one more pop-up: 4 sounds,
        // 2 children.
        round.manager.Retry();
        round.Score(4);
        Assert.Equal(4, sounds.Count);
        Assert.Equal(2, round.canvasFG.transform.childCount);
    }

    [Fact]
    public void ResetDeletesBothScores()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        PlayerPrefs.SetString("scoreboard", "{}");
        Make("Reset").AddComponent<ResetHighScore>().Reset();
        Assert.False(PlayerPrefs.HasKey("HighScore"));
        Assert.False(PlayerPrefs.HasKey("scoreboard"));
    }

    [Fact]
    public void PowerUpsApplyAndWearOffAfterFifteenScaledSeconds()
    {
        var round = new Round();
        PowerUpActivationScript.self.ActivatePointEffector();
        PowerUpActivationScript.self.ActivateSizeEffector();
        PowerUpActivationScript.self.ActivateSlowMoEffector();
        PointEffector2D effector = round.effectors.GetComponent<PointEffector2D>();
        // At the slow-motion scale 0.4, 37 one-second frames are 14.8 scaled seconds, under
        // fifteen, and 38 are 15.2, past it, when force, scale and timeScale all revert.
        Frames(37, 1f);
        Assert.Equal((50f, 0.5f, 0.4f), (effector.forceMagnitude, round.effectors.transform.localScale.x, Time.timeScale));
        Frames(1, 1f);
        Assert.Equal((0f, 1f, 1f), (effector.forceMagnitude, round.effectors.transform.localScale.x, Time.timeScale));
    }

    [Fact]
    public void PickupChoosesOnePowerAndWaitsOutAGameOver()
    {
        SpawnerPowerUps spawner = Make("Spawner").AddComponent<SpawnerPowerUps>();
        GameObject root = Make("PickupRoot");
        spawner.spawnedPowerUps.Add(root);
        PowerUpDecider decider = Make("Pickup", root).AddComponent<PowerUpDecider>();
        Frames(1, 0.02f);
        // Exactly one of the three power flags is set on the pickup's first frame.
        Assert.Equal(1, new[] { decider.pulsePower, decider.sizePower, decider.slowmoPower }.Count(f => f));

        // While gameOver holds, ten seconds pass with the pickup root kept; the first frame after
        // it clears destroys the root and empties the spawner's list.
        CollisionDetect.gameOver = true;
        Frames(10, 1f);
        Assert.NotNull(GameObject.Find("PickupRoot"));
        CollisionDetect.gameOver = false;
        Frames(1, 0.02f);
        Assert.Null(GameObject.Find("PickupRoot"));
        Assert.Empty(spawner.spawnedPowerUps);
    }
}

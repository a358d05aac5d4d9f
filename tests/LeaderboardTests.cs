/*
 * Tests the local high-score board both through the GUIManager panel, whose buttons are hit by
 * clicks at screen points, and through direct HighScoreManager calls, and the online board through
 * the Social stub, which keeps scores and achievements in memory. Each test starts from a fresh
 * launch, so boards and sign-in begin empty.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
    [Fact]
    public void LocalLeaderboard_PanelButtonsSubmitDisplaySetMaxAndReset()
    {
        Game.Open(1);
        GUIManager panel = Game.Find<GUIManager>();
        panel.maxRecords = 3;
        // Each click lands inside one panel button, since GUI.Button is true for a tap within its
        // rect; this one applies panel.maxRecords.
        Game.Run("click 10 310");
        Assert.Equal(3, HighScoreManager.MaxRecrods);
        // Submitting before a name and score are set stores the panel's starting entry, which
        // appears below as Guest with 100.
        Game.Run("click 10 210");
        panel.playerName = "Bob";
        panel.playerScore = 300;
        Game.Run("click 10 210");
        string log = Game.Run("click 10 110");
        Assert.Contains("score on leaderboard :Local\n1. Bob\n2. Guest\n\n300\n100\n", log.Replace("\r", ""));
        Game.Run("click 10 10");
        Assert.Contains("leaderboard not found", Game.Run("click 10 110"));
    }

    [Fact]
    public void LocalLeaderboard_KeepsTheBestHighestFirst_ResetsAndRefusesEmptyOrUnknownNames()
    {
        Game.Launch();
        // With room for two, the lowest of the three scores, Ann's 50, is dropped.
        HighScoreManager.setMaxNoOfRecords(2);
        HighScoreManager.saveHighScore(50, "Ann", "Board");
        HighScoreManager.saveHighScore(70, "Ben", "Board");
        HighScoreManager.saveHighScore(60, "Cal", "Board");
        string[] shown = HighScoreManager.displayHighScore("Board");
        Assert.Equal("1. Ben\n2. Cal\n", shown[0]);
        Assert.Equal("70\n60\n", shown[1]);
        Assert.Equal("70", HighScoreManager.curHighScore("Board"));
        HighScoreManager.saveHighScore(10, "Dan", "Other");
        // Resetting Board leaves Other untouched, as the check of its 10 shows.
        HighScoreManager.resetHighScore("Board");
        Assert.Null(HighScoreManager.displayHighScore("Board"));
        Assert.Equal("10", HighScoreManager.curHighScore("Other"));

        string[] empty = null;
        string unknown = null;
        // These direct calls print outside Game.Run, so Capture collects their output.
        string log = Game.Capture(() =>
        {
            empty = HighScoreManager.displayHighScore(string.Empty);
            unknown = HighScoreManager.curHighScore("Nobody");
        });
        Assert.Null(empty);
        Assert.Null(unknown);
        Assert.Contains("Enter LeaderBoard Name.", log);
        Assert.Contains("leaderboard not found", log);
    }

    [Fact]
    public void OnlineLeaderboard_SignsInReportsAndShowsTheBoard_AchievementsComeBack()
    {
        Game.Open(1);
        // Sign-in comes first, because the Social stub stores a reported score only for a
        // signed-in user.
        string log = Game.Run("click 310 10", "click 310 210", "click 310 110");
        Assert.True(HighScoreManager.IsUserAuthenticated());
        Assert.Contains("Authenticated, checking achievements", log);
        Assert.Contains("Error: no achievements found", log);
        Assert.Contains("Reported score 100 to leaderboard 123456", log);
        Assert.Contains("Leaderboard 123456: 100", log);

        HighScoreManager.submitAcheivement(50, "ach1");
        log = Game.Run("click 310 10");
        Assert.Contains("Got 1 achievements", log);
    }
}

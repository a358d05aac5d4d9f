/*
 * Debug panel of IMGUI buttons that drives HighScoreManager. The left column resets, prints, saves
 * and caps the local board named by leaderboardName, and the right column signs in, opens the
 * online board and reports playerScore.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{

    /// <summary>
    /// HighScoreManager refuses an empty board name, so the local buttons only take effect once
    /// this is set.
    /// </summary>
    public string leaderboardName;
    public int maxRecords = 5;
    public string playerName = "Guest";
    public int playerScore = 100;

    public int ANDROID_APP_ID = 123456;
    public string ANDROID_APP_AUTH_ID = "YOUR_APP_AUTH_ID_HERE";
    public int ANDROID_LEADERBOARD_ID = 123456;
    public string IOS_LEADERBOARD_ID = "YOUR_LEADERBOARD_ID_HERE";


    // Use this for initialization
    void Start()
    {

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 200, 50), "Reset Score"))
        {
            HighScoreManager.resetHighScore(leaderboardName);
        }
        if (GUI.Button(new Rect(0, 100, 200, 50), "Get Local Score"))
        {
            HighScoreManager.displayHighScore(leaderboardName);
        }
        if (GUI.Button(new Rect(0, 200, 200, 50), "Submit Score"))
        {
            // A null name goes through the overload that saves an empty name, while the default
            // Guest takes the named path.
            if (playerName == null)
                HighScoreManager.saveHighScore(playerScore, leaderboardName);
            else
                HighScoreManager.saveHighScore(playerScore, playerName, leaderboardName);
        }
        if (GUI.Button(new Rect(0, 300, 200, 50), "Set Max records"))
        {
            // The new cap takes effect at the next save, which keeps only the top maxRecords
            // entries.
            HighScoreManager.setMaxNoOfRecords(maxRecords);
        }

        if (GUI.Button(new Rect(300, 0, 200, 50), "Initialize Online LeaderBoard"))
        {
            // This call and the two online calls below go through Unity's Social API: sign in, show
            // the board, report the score.
            HighScoreManager.init(ANDROID_APP_ID, ANDROID_APP_AUTH_ID);
        }
        if (GUI.Button(new Rect(300, 100, 200, 50), "Display Online LeaderBoard"))
        {
            HighScoreManager.DisplayOnlineLeaderboard(ANDROID_LEADERBOARD_ID);
        }
        if (GUI.Button(new Rect(300, 200, 200, 50), "Submit Score Online"))
        {
            HighScoreManager.submitScoreToLeaderboard(playerScore, ANDROID_LEADERBOARD_ID);
        }
    }

}

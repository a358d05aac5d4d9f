/*
 * Keeps local leaderboards in PlayerPrefs and wraps Unity's Social API for online scores and
 * achievements. Each board is stored as keys: TotalPlayer plus the board name holds the count, and
 * PlayerName or PlayerScore plus the board name plus a 1-based rank hold each entry. saveHighScore
 * reads the stored entries, adds the new one, sorts by score from high to low, writes back at most
 * MaxRecrods of them and builds two display strings. displayHighScore rebuilds the strings without
 * writing anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoreManager : MonoBehaviour {
    /// <summary>
    /// Holds the last sorted list produced by a save or a display, and resetHighScore clears it.
    /// </summary>
    public static List<PlayerData> playerData = new List<PlayerData>();
    public static string stringToShow1;
    public static string stringToShow2;
    /// <summary>
    /// Cap on the entries that saveHighScore keeps; it is 50 unless setMaxNoOfRecords changes it.
    /// </summary>
    public static int MaxRecrods = 50;
    public static int cnt = 0;

    public static int i = 0;

    public static void setMaxNoOfRecords(int maxNoOfRecods) {
        MaxRecrods = maxNoOfRecods;
    }

    public static void resetHighScore(string leaderboardName) {
        if(!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName) || leaderboardName == string.Empty ) {
            print("leaderboard not found");
            return;
        }
        int totalPlayers = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
        // Ranks 1 to the stored count are deleted, then the count key itself. A stored count of 0
        // leaves the count key in place.
        if (totalPlayers != 0)
        {
            for (i = 0; i < totalPlayers; i++)
            {


                PlayerPrefs.DeleteKey("PlayerName" + leaderboardName + (i + 1).ToString());
                PlayerPrefs.DeleteKey("PlayerScore" + leaderboardName + (i + 1).ToString());

            }
            PlayerPrefs.DeleteKey("TotalPlayer" + leaderboardName);
        }

        // The in-memory list is cleared whether or not any keys were deleted.
        playerData.Clear();
    }

    public static void saveHighScore(int scoreToSubmit, string leaderboardName) {
        saveHighScore(scoreToSubmit, string.Empty, leaderboardName);
    }

    public static List<int> myInts;
    public static List<string> myStrs;
    public static SubmitScore score;
    
    public static void saveHighScore(int scoreToSubmit, string playerNameToSubmit, string leaderboardName) {
          
        if(leaderboardName == string.Empty) {
            print("Enter LeaderBoard Name.");
            return;
        }

        // A missing board is only reported, and the writes below create it.
        if(!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName)) {
            print("leaderboard not found\nnew leaderboard created with name : " + leaderboardName);
        }

        myInts = new List<int>();
        myStrs = new List<string>();
        myInts.Clear();
        myStrs.Clear();
        // The new entry goes in at index 0, ahead of the stored ones, and sorting places it
        // afterward.
        myInts.Add(scoreToSubmit);
        myStrs.Add(playerNameToSubmit);

        score = new SubmitScore();

        // A missing count reads as 0, so a new board starts with only the submitted entry.
        int totalPlayers = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
        if (totalPlayers != 0)
        {
            for (i = 0; i < totalPlayers; i++)
            {
                myStrs.Add(PlayerPrefs.GetString("PlayerName" + leaderboardName + (i + 1).ToString()));
                myInts.Add(PlayerPrefs.GetInt("PlayerScore" + leaderboardName + (i + 1).ToString()));

            }
        }

        for (i = 0; i < myInts.Count; i++)
        {
            score.SetData(myStrs[i], myInts[i]);
        }



        stringToShow1 = string.Empty;
        stringToShow2 = string.Empty;
        // SubmitScore returns its own list, which then becomes playerData.
        playerData = score.GetEventsList();
        PlayerData.PlayerComparerByScore playerComparer = new PlayerData.PlayerComparerByScore();
        // The comparer sorts by score from low to high, and Reverse turns that into high to low.
        // Example: stored 300 and 100 plus a new 200 sort to 100, 200, 300, then reverse to 300,
        // 200, 100.
        playerData.Sort(playerComparer);
        playerData.Reverse();
        // cnt is the smaller of the entry count and MaxRecrods. With a cap of 5 and 6 entries, the
        // lowest score is dropped.
        if (playerData.Count < MaxRecrods)
        {
            cnt = playerData.Count;
        }
        else
        {
            cnt = MaxRecrods;
        }
        for (i = 0; i < cnt; i++)
        {
            stringToShow1 = stringToShow1 + (i + 1) + ".  " + playerData[i].Name + "\n";
            stringToShow2 = stringToShow2 + playerData[i].Score + "\n";

            PlayerPrefs.SetString("PlayerName" + leaderboardName + (i + 1).ToString(), playerData[i].Name);
            PlayerPrefs.SetInt("PlayerScore" + leaderboardName + (i + 1).ToString(), playerData[i].Score);
            // The count is rewritten and saved on every pass, so after the loop it equals cnt and
            // ranks above cnt are no longer read. A cap of 0 writes nothing.
            PlayerPrefs.SetInt("TotalPlayer" + leaderboardName, cnt);
            PlayerPrefs.Save();


        }
    }

    /// <summary>
    /// Returns null for an empty name or a missing board. Otherwise it returns two strings: ranked
    /// names and their matching scores, one per line.
    /// </summary>
    public static string[] displayHighScore(string leaderboardName) {
        if(leaderboardName == string.Empty) {
            print("Enter LeaderBoard Name.");
            return null;
        }

        if(!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName)) {
            print("leaderboard not found");
            return null;
        }
        myInts = new List<int>();
        myStrs = new List<string>();
        myInts.Clear();
        myStrs.Clear();


        stringToShow1 = string.Empty;
        stringToShow2 = string.Empty;

        int totalPlayers = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
        // A stored count of 0 yields two empty strings.
        if (totalPlayers != 0)
        {

            score = new SubmitScore();
            for (i = 0; i < totalPlayers; i++)
            {
                myStrs.Add(PlayerPrefs.GetString("PlayerName" + leaderboardName + (i + 1).ToString()));
                myInts.Add(PlayerPrefs.GetInt("PlayerScore" + leaderboardName + (i + 1).ToString()));
                score.SetData(myStrs[i], myInts[i]);
            }


            playerData = score.GetEventsList();
            PlayerData.PlayerComparerByScore playerComparer = new PlayerData.PlayerComparerByScore();
            playerData.Sort(playerComparer);
            playerData.Reverse();

            // myInts.Count equals the number of entries read, so each sorted entry gets one line.
            for (i = 0; i < myInts.Count; i++)
            {
                stringToShow1 = stringToShow1 + (i + 1) + ". " + playerData[i].Name + "\n";
                stringToShow2 = stringToShow2 + playerData[i].Score + "\n";
            }

        }
        string[] shownScores = new string[2];
        shownScores[0] = stringToShow1;
        shownScores[1] = stringToShow2;

        print("score on leaderboard :" + leaderboardName);
        print(stringToShow1);
        print(stringToShow2);
        return shownScores;
    }

    public static string curHighScore(string leaderboardName) {
              
        if (leaderboardName == string.Empty) {
            print("Enter LeaderBoard Name.");
            return null;
        }

        if (!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName)) {
            print("leaderboard not found");
            return null;
        }

        // After a save, rank 1 holds the highest score, so this reads the top entry. It returns
        // "0" if that key is missing.
        int maxInt = PlayerPrefs.GetInt("PlayerScore" + leaderboardName + "1");
                
        return maxInt.ToString();
    }

    private static System.Action<bool> ex;
    /// <summary>
    /// Signs the local user in through the Social API. On success, ProcessAuthentication loads the
    /// achievements and logs how many there are.
    /// </summary>
    public static void init() {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public static bool IsUserAuthenticated() {
        return Social.localUser.authenticated;
    }

    public static void ProcessAuthentication(bool success) {
        if (success) {
            Debug.Log("Authenticated, checking achievements");
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
        else
            Debug.Log("Failed to authenticate");
    }

    public static void ProcessLoadedAchievements(UnityEngine.SocialPlatforms.IAchievement[] achievements) {
        if (achievements.Length == 0)
            Debug.Log("Error: no achievements found");
        else
            Debug.Log("Got " + achievements.Length + " achievements");
    }

    public static void submitAcheivement(float percentageComplete, string IOSAchievementID) {
        Debug.Log("Reporting Acheivement " + IOSAchievementID + " on leaderboard with percentage : " + percentageComplete);
        // init() signs the local user in first, so the progress can be reported.
        init();
        UnityEngine.Social.ReportProgress(IOSAchievementID, percentageComplete, (bool result) => 
        {
            if (result)
                Debug.Log("Successfully reported achievement progress");
            else
                Debug.Log("Failed to report achievement");
        });            
    }

    public static void DisplayOnlineLeaderboard() {
        Social.ShowLeaderboardUI();
    }

    public static void submitScoreToLeaderboard(int scoreToSubmit, string IOSLeaderBoardID) {
        Social.ReportScore(scoreToSubmit, IOSLeaderBoardID, (bool success) =>
        {
            if (success)
                Debug.Log("Reported score " + scoreToSubmit + " to leaderboard " + IOSLeaderBoardID);
            else
                Debug.Log("Failed to report score");
        });
    }

    public static void init(int AndroidappID, string AndroidAppAuth) {
        init();
    }

    public static void DisplayOnlineLeaderboard(int AndroidLeaderBoardID) {
        DisplayOnlineLeaderboard();
    }

    public static void submitScoreToLeaderboard(int scoreToSubmit, int AndroidLeaderBoardID) {
        // The numeric id is sent as its decimal string, so 123456 becomes "123456".
        submitScoreToLeaderboard(scoreToSubmit, AndroidLeaderBoardID.ToString());
    }

}

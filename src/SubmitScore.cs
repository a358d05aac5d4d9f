/*
 * Collects name and score pairs as PlayerData rows. GetEventsList returns that same list, so later
 * SetData calls also change what callers already hold.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubmitScore {
    PlayerData playerData;
    List<PlayerData> submitScore = new List<PlayerData>();

    public void SetData(string PlayerName, int PlayerScore)
    {
        playerData = new PlayerData();
        playerData.Name = PlayerName;
        playerData.Score = PlayerScore;
        submitScore.Add(playerData);
    }
   
    public List<PlayerData> GetEventsList() {

        return submitScore;
    }
}

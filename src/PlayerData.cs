/*
 * A row of a score list. The nested comparer orders rows by Score from low to high.
 */
using System.Collections;
using System.Collections.Generic;

public struct PlayerData
{
    public int Score;
    public string Name;
    public string LapName;
    public int Rank;
    public class PlayerComparerByScore : IComparer<PlayerData>
    {
        public int Compare(PlayerData x, PlayerData y)
        {
            return x.Score - y.Score;
        }
    };

}

/// <summary>
/// Static state shared across scenes: pause, start, finish and game-over flags, race position and
/// lap, the chosen car, track and level, sound settings, and per-driver numbers and times. Every
/// field is static and lives for the whole run, so values set in one scene can be read in the next.
/// </summary>
public class GlobalData
{
    public static bool iGameOver;
    public static bool iGamePause;

    public static bool isAcc;
    public static int iposition;
    public static int iLapNo;
    public static int iSLD;
    public static int LevelCoins = 100;

    public static string LastSceneName = string.Empty;

    public static int iLewisHamiltonNo;
    public static int iAyrtonSennaNo;
    public static int iMarioAndrettiNo;
    public static int iAJFoytNo;
    public static int iMarkDonohueNo;

    public static bool isFinish;
    public static bool isStart;

    public static bool isSound = true;
    public static bool iBGSound = true;

    public static int iCarNo = 1;
    public static int iTrack = 1;
    /// <summary>
    /// Level numbers start at 1. Car.Start indexes LapLevelSelect with iLevelNo - 1, and FirstScene
    /// saves stars under LevelStars followed by this number.
    /// </summary>
    public static int iLevelNo = 1;

    public static float fBoost;

    public static float iLewisHamiltonTime;
    public static float iAyrtonSennaTime;
    public static float iMarioAndrettiTime;
    public static float iAJFoytTime;
    public static float iMarkDonohueTime;

    public static string More = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public static string Rate = "https://play.google.com/store/apps/details?id=com.example.RaceAtvbike";

    public static int GameScene = 1;
    public static bool SetiingBtn = false;

    /// <summary>
    /// Build indexes of the scenes loaded by name: 1 is the menu, 3 loading and 4 the race.
    /// </summary>
    public enum GameLevelsEnum
    {
        CarSelection = 2,
        ChangeName = 5
    }
}

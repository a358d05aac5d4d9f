/*
 * Names every race car, keeps a running race clock and fills the position board. Start gives car 0
 * the stored player name and each other car a random name taken out of a shared pool. It then
 * schedules ManualUpdate every 0.05 s. While the race runs, ManualUpdate rebuilds each board row
 * from live positions. Otherwise it only rewrites opponents' times in the rows they last held.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceManager : MonoBehaviour
{

    /// <summary>
    /// Order matters: index 0 is treated as the local player's car.
    /// </summary>
    public List<Car> allCars = new List<Car>();

    /// <summary>
    /// Filled in Start in the same order as allCars and not reordered here. It is walked after the
    /// race, and each car's CarRankNo finds its row.
    /// </summary>
    public List<Car> carOrder = new List<Car>();

    /// <summary>
    /// Grows each frame by elapsed seconds while runTimer is set, so it holds race time so far, not
    /// time remaining.
    /// </summary>
    public float timeLeft;
    bool runTimer = true;


    /// <summary>
    /// Recomputed from timeLeft every frame so that FormatTime reads current values.
    /// </summary>
    int min;
    int sec;

    public void Start()
    {
        //------This code is present in Start bz data is available after awake method-------
        for (int i = 0; i < allCars.Count; i++)
        {
            // Car 0 gets the name the player saved. Every other car draws from the pool.
            if (i == 0)
            {
                allCars[i].AllPlayersNames = PlayerPrefs.GetString("PlayerName");
            }
            else
            {
				// The upper bound is exclusive, so Count lets every stored name be picked.
				int RandomVal = Random.Range(0, PlaySceneController.Instance.AllPlayersNamesStore.Count);
                // Removing the drawn name keeps opponents' names distinct. The pool must hold at
                // least Count - 1 names, or a draw from an empty list fails on the index.
                allCars[i].AllPlayersNames = PlaySceneController.Instance.AllPlayersNamesStore[RandomVal];
                PlaySceneController.Instance.AllPlayersNamesStore.RemoveAt(RandomVal);
            }

            carOrder.Add(allCars[i]);
            // Until the board is first built, each car's row is its starting one.
            allCars[i].CarRankNo = i;
        }
        
        // Runs 20 times a second, starting 0.05 s after Start, independent of frame rate. Names
        // are assigned above before the first run.
        InvokeRepeating("ManualUpdate", .05f, .05f);
    }

    void Update()
    {
        // The cast applies before the division. For example, timeLeft 125.7 becomes 125, giving
        // min 2 and sec 5.
        min = (int)timeLeft/60;
        sec = (int)timeLeft%60;

        if (runTimer)
        {
            timeLeft += 1f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Pads minutes and seconds to two digits, so min 2 and sec 5 give "02:05". Minutes of 100 or
    /// more print in full, for example "100:07".
    /// </summary>
    string FormatTime()
    {
        string text;

        if (min < 10)
        {
            text = "0" + min.ToString() + ":";
        }
        else
        {
            text = min.ToString() + ":";
        }

        if (sec < 10)
        {
            text += "0" + sec.ToString();
        }
        else
        {
            text += sec.ToString();
        }

        return text;
    }

    /// <summary>
    /// While racing, rebuilds the board from live positions; otherwise only updates finish times of
    /// opponents in the rows that hold their names.
    /// </summary>
    public void ManualUpdate()
    {
        // Live rebuilding happens only after the start and outside pause and game over. Before the
        // start, during a pause and after the race, the else branch runs instead.
        if (!GlobalData.iGameOver && !GlobalData.iGamePause && GlobalData.isStart)
        {
            foreach (Car car in allCars)
            {
                // The result is used as a 1-based place: index is the 0-based board row and index
                // + 1 is the shown rank. It must fall in range for every list indexed below.
                int index = car.GetCarPosition(allCars) - 1;
                // The board row that holds the car's name, where its time goes after the race.
                car.CarRankNo = index;

                // Each row is overwritten by whichever car holds that place this tick.
                PlaySceneController.Instance.GP_TMPRankNameList[index].text = car.AllPlayersNames;
                // Written once per car with the same value, so all cars see one shared clock text.
                PlaySceneController.Instance.GP_Times.text = FormatTime();

                //Show current users racing position in score board
                if (car.AllPlayersNames == PlayerPrefs.GetString("PlayerName"))
                {
                    // The player's car is found by matching the saved name, not by its list index.
                    GlobalData.iposition = index + 1;
                
                    // D2 pads each field to at least two digits. Larger values print in full, so a
                    // third field of 345 shows as "345".
                    PlaySceneController.Instance.txtTakenTime.text = car.Min.ToString("D2") + ":" + car.Sec.ToString("D2") + ":" + car.MiliSec.ToString("D2");

                    PlaySceneController.Instance.GP_P_RankNoText.text = (index + 1).ToString();
                    PlaySceneController.Instance.CS_Names[index].text = car.AllPlayersNames;
                    PlaySceneController.Instance.CS_Names[index].color = PlaySceneController.Instance.SelectColor;
                    PlaySceneController.Instance.CS_Times[index].text = car.Min.ToString("D2") + ":" + car.Sec.ToString("D2") + ":" + car.MiliSec.ToString("D2");
                    PlaySceneController.Instance.CS_Times[index].color = PlaySceneController.Instance.SelectColor;
                    // CarLogoVal indexes the icon sprite list, so it must be within that list's
                    // range.
                    PlaySceneController.Instance.CS_Icons[index].sprite = PlaySceneController.Instance.CS_IconSprites[car.CarLogoVal];
                    PlaySceneController.Instance.CS_RankBG[index].sprite = PlaySceneController.Instance.CS_RankBGOrange;   
                }
                else
                {
                    // Opponent rows reset colour and background every tick. A row the player held
                    // last tick loses its highlight once an opponent moves into it.
                    PlaySceneController.Instance.CS_Names[index].text = car.AllPlayersNames;
                    PlaySceneController.Instance.CS_Names[index].color = PlaySceneController.Instance.DeselectColor;
                    PlaySceneController.Instance.CS_Times[index].text = car.Min.ToString("D2") + ":" + car.Sec.ToString("D2") + ":" + car.MiliSec.ToString("D2");
                    PlaySceneController.Instance.CS_Times[index].color = PlaySceneController.Instance.DeselectColor;
                    PlaySceneController.Instance.CS_Icons[index].sprite = PlaySceneController.Instance.CS_IconSprites[car.CarLogoVal];
                    PlaySceneController.Instance.CS_RankBG[index].sprite = PlaySceneController.Instance.CS_RankBGWhite;    
                }
            }
        }
        else
        {
            // Rows are not rebuilt here. Each opponent's time goes into the row it held at the
            // last race tick, and the player's row is left as it was.
            for (int i = 0; i < carOrder.Count; i++)
            {
                if (carOrder[i].AllPlayersNames != PlayerPrefs.GetString("PlayerName"))
                {
                    // Keeps opponents' times current on the board while their cars finish after
                    // the race branch has stopped.
                    PlaySceneController.Instance.CS_Times[carOrder[i].CarRankNo].text = carOrder[i].Min.ToString("D2") + ":" + carOrder[i].Sec.ToString("D2") + ":" + carOrder[i].MiliSec.ToString("D2");
                }
            }
        }
    }
}

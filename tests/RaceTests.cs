/*
 * Drives the race scene, level 4, and checks its controller, RaceManager, the cars and the
 * GlobalData counters. Most tests call Game.Race and then move cars with "pass c w" commands,
 * where c is the child index of a car in the active group and w is a waypoint index. The two
 * helpers find those cars and waypoints in the scene hierarchy. Covered areas are the start
 * sequence, the standings board, the lap timer, waypoint counting, rival speed, live position,
 * pause charges, finish rewards and the race buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Returns the Car on child car of the active group. iCarNo is 1-based, so car 2 maps to
    /// MainCarsObjs[1]. Child 0 is the player's car in these tests.
    /// </summary>
    static Car PlayerCar(int car = 0)
    {
        return PlaySceneController.Instance.MainCarsObjs[GlobalData.iCarNo - 1].transform.GetChild(car).GetComponent<Car>();
    }

    /// <summary>
    /// Child 1 of the selected track holds the waypoints (the AI waypoint container), while child 0
    /// holds the start spots.
    /// </summary>
    static Transform Waypoint(int index)
    {
        return PlaySceneController.Instance.LapLevelSelect[0].transform.GetChild(1).GetChild(index);
    }

    [Fact]
    public void RaceStart_PlacesTheChosenGroup_SetsSpeeds_RunsTheStartLights()
    {
        Game.Open(2);
        // A stored price of 0 marks car 2 as owned, so selecting it goes straight on to the race.
        PlayerPrefs.SetInt("Car02", 0);
        Game.Run("Next", "ONSelect_Car");
        while (Application.loadedLevel != 4)
            Game.Run("wait 0.02");
        Game.Run("wait 0.02");
        PlaySceneController play = PlaySceneController.Instance;
        Transform group = play.MainCarsObjs[1].transform;
        Assert.True(play.LapLevelSelect[0].activeSelf && group.gameObject.activeSelf && !play.MainCarsObjs[0].activeSelf);
        // Each car is placed on the start spot with the same child index, for example spot 3 for
        // car 3.
        Assert.Equal(play.LapLevelSelect[0].transform.GetChild(0).GetChild(3).position, group.GetChild(3).position);
        // The player's top speed is 220, and every rival starts capped at 110.
        Assert.Equal(220f, play.PlayerCar02.maxspeed);
        Assert.All(play.OtherAllPlayer02, ai => Assert.Equal(110f, ai.maximumSpeed));
        Assert.Same(play.LapLevelSelect[0].transform.GetChild(1).GetComponent<RCC_AIWaypointsContainer>(), play.OtherAllPlayer02[0].waypointsContainer);
        Assert.Same(play.PlayerCar02, play.RCC_DashboardInputsIn.currentCarController);
        Assert.Same(play.PlayerCar02, play.RCC_MobileButtonsIn.carControllers[0]);
        Assert.Same(group.GetChild(4), play.MapPoint[4].Cars);
        Assert.True(play.AllBoosterObjs.All(b => b.activeSelf));

        // Records each change of the three light sprites until racing starts. Gray, then one, two
        // and three reds, then green is expected. The steps are counted in 0.02 seconds, so 200
        // steps would be 4.0 seconds, inside the 3.9 to 4.2 window.
        List<string> lights = new List<string>();
        int frames = 0;
        while (!GlobalData.isStart)
        {
            Game.Run("wait 0.02");
            frames++;
            string light = play.StartLight01.sprite.name + play.StartLight02.sprite.name + play.StartLight03.sprite.name;
            if (lights.LastOrDefault() != light)
                lights.Add(light);
        }
        Assert.Equal(new[] { "Light_GrayLight_GrayLight_Gray", "Light_RedLight_GrayLight_Gray", "Light_RedLight_RedLight_Gray",
            "Light_RedLight_RedLight_Red", "Light_GreenLight_GreenLight_Green" }, lights);
        Assert.InRange(frames * 0.02f, 3.9f, 4.2f);
        Assert.True(SoundScripts.Instance.GamePlay.isPlaying);
    }

    [Fact]
    public void Standings_NameRacers_RunTheClock_BoardFollowsPositions()
    {
        Game.Race();
        PlaySceneController play = PlaySceneController.Instance;
        RaceManager race = Game.Find<RaceManager>();
        // Slot 0 carries the player's name, and the four rivals get four different names.
        Assert.Equal("Alice", race.allCars[0].AllPlayersNames);
        Assert.Equal(4, race.allCars.Skip(1).Select(c => c.AllPlayersNames).Distinct().Count());
        Assert.Equal(4, play.AllPlayersNamesStore.Count);

        // A rival two waypoints ahead tops both the board and the rank list.
        Game.Run("pass 1 0", "pass 1 1", "wait 0.1");
        Assert.Equal(race.allCars[1].AllPlayersNames, play.CS_Names[0].text);
        Assert.Equal(race.allCars[1].AllPlayersNames, play.GP_TMPRankNameList[0].text);
        // Once the player has passed three waypoints, the player's row leads and is marked with
        // SelectColor and the orange rank background.
        Game.Run("pass 0 0", "pass 0 1", "pass 0 2", "wait 0.1");
        Assert.Equal("Alice", play.CS_Names[0].text);
        Assert.Equal(play.SelectColor, play.CS_Names[0].color);
        Assert.Same(play.CS_RankBGOrange, play.CS_RankBG[0].sprite);
        Assert.Equal("1", play.GP_P_RankNoText.text);
        Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), play.txtTakenTime.text);
        Assert.Equal("00:04", play.GP_Times.text);

        // After the player finishes, a rival's time keeps running while it is still racing.
        Game.Run("pass 0 3", "pass 0 4");
        string rivalTime = play.CS_Times[1].text;
        Game.Run("wait 1");
        Assert.NotEqual(rivalTime, play.CS_Times[1].text);
    }

    [Fact]
    public void Standings_AfterTheFinish_EachRivalsTimeStandsBesideItsName()
    {
        Game.Race();
        PlaySceneController play = PlaySceneController.Instance;
        Car mario = PlayerCar(1);
        // Rival 2 passes three waypoints, rival 1 passes two and the player passes four, so rival
        // 1 sits in row 2.
        Game.Run("pass 2 0", "pass 2 1", "pass 2 2", "pass 1 0", "pass 1 1", "pass 0 0", "pass 0 1", "pass 0 2", "pass 0 3", "wait 0.1");
        Assert.Equal(mario.AllPlayersNames, play.CS_Names[2].text);
        Game.Run("pass 0 4", "pass 1 2", "pass 1 3", "pass 1 4", "wait 1");
        Assert.False(mario.GamePlayFlag);
        // A finished rival's time freezes as zero-padded parts. For example Min 0, Sec 7 and
        // MiliSec 5 read as "00:07:05".
        Assert.Equal(mario.Min.ToString("D2") + ":" + mario.Sec.ToString("D2") + ":" + mario.MiliSec.ToString("D2"), play.CS_Times[2].text);
        Assert.Equal(PlayerCar(2).AllPlayersNames, play.CS_Names[1].text);
        Assert.Equal(PlayerCar(2).Sec, int.Parse(play.CS_Times[1].text.Split(':')[1]));
    }

    [Fact]
    public void Standings_RivalNames_AnyStoredNameCanBePicked_NoRepeats()
    {
        Game.Race();
        RaceManager race = Game.Find<RaceManager>();
        List<Car> twoCars = race.allCars.Take(2).ToList();
        HashSet<string> picked = new HashSet<string>();
        // Each round restores two names and two cars, then calls Start directly. The rival takes
        // one name, which leaves the list with one name. Over 40 rounds both names must turn up.
        for (int i = 0; i < 40; i++)
        {
            PlaySceneController.Instance.AllPlayersNamesStore = new List<string> { "Ann", "Ben" };
            race.allCars = twoCars;
            race.Start();
            picked.Add(twoCars[1].AllPlayersNames);
            Assert.Single(PlaySceneController.Instance.AllPlayersNamesStore);
            Assert.DoesNotContain(twoCars[1].AllPlayersNames, PlaySceneController.Instance.AllPlayersNamesStore);
        }
        Assert.Equal(2, picked.Count);
    }

    [Fact]
    public void CarProgress_LapTimerRuns_WaypointsCountInOrder_DistanceRanks()
    {
        Game.Race();
        Car player = PlayerCar();
        int sec = player.Sec;
        Game.Run("wait 1.3");
        Assert.True(player.Sec > sec);
        Game.Run("wait 60");
        // For example Min 1, Sec 0 and MiliSec 30 give 60 + 0 + 0.5 = 60.5, which must lie within
        // 0.05 of timeLeft.
        Assert.Equal(Game.Find<RaceManager>().timeLeft, player.Min * 60 + player.Sec + player.MiliSec / 60f, 0.05f);
        // Two waypoints passed in order give a count of 2, with waypoint 1 as the last one. The
        // player then ranks first and cars[4] second.
        Game.Run("pass 0 0", "pass 0 1");
        Assert.Equal(2, player.cpt_waypoint);
        Assert.Same(Waypoint(1), player.lastWaypoint);
        List<Car> cars = Game.Find<RaceManager>().allCars;
        Assert.Equal(1, player.GetCarPosition(cars));
        Assert.Equal(2, cars[4].GetCarPosition(cars));
    }

    [Fact]
    public void CarProgress_WaypointOutOfOrderOrTwiceInALap_DoesNotCount()
    {
        Game.Race();
        Car rival = PlayerCar(3);
        // Waypoint 1 before waypoint 0 is ignored. A second pass of waypoint 0 in the same lap
        // adds nothing, and the next expected index becomes 1.
        Game.Run("pass 3 1");
        Assert.Equal(0, rival.cpt_waypoint);
        Game.Run("pass 3 0", "pass 3 0");
        Assert.Equal(1, rival.cpt_waypoint);
        Assert.Equal(1, rival.currentWaypoint);
        Game.Run("pass 3 1");
        Assert.Equal(2, rival.cpt_waypoint);
    }

    [Fact]
    public void RivalSpeed_CatchesUpBehind_SlowsAhead_HeldBetweenRivalSpeedAnd1000_StopsAtTheEnd()
    {
        Game.Race();
        RCC_AICarController mario = PlayerCar(1).GetComponent<RCC_AICarController>();
        RCC_AICarController mark = PlayerCar(2).GetComponent<RCC_AICarController>();
        Assert.Equal(110f, mario.maximumSpeed);
        // Once the player is one waypoint ahead, rivals behind rise from 110 to about 300 to 320
        // within one second.
        Game.Run("pass 0 0", "wait 1");
        Assert.InRange(mario.maximumSpeed, 300f, 320f);
        Assert.InRange(mark.maximumSpeed, 300f, 320f);
        // Any speed above 1000 is cut back to 1000 within one step.
        mario.maximumSpeed = 1200f;
        Game.Run("wait 0.02");
        Assert.Equal(1000f, mario.maximumSpeed);

        // After the rival passes two waypoints it is ahead and falls from 1000. It is about 600
        // after two seconds and at the 110 floor three seconds later, which fits a drop of roughly
        // 200 per second.
        Game.Run("pass 1 0", "pass 1 1", "wait 2");
        Assert.InRange(mario.maximumSpeed, 580f, 610f);
        Game.Run("wait 3");
        Assert.Equal(110f, mario.maximumSpeed);
        Assert.True(GlobalData.iMarioAndrettiTime > 5f);

        // Finishing the lap disables the rival's AI controller and clears its GamePlayFlag.
        Game.Run("pass 1 2", "pass 1 3", "pass 1 4");
        Assert.False(mario.enabled);
        Assert.False(PlayerCar(1).GamePlayFlag);
    }

    [Fact]
    public void LivePosition_ShowsThePlayersPlaceFromTheCounters()
    {
        Game.Race();
        // Counters end at 1 for rival 1, 2 for rival 2 and 1 for the player. The player shows "2",
        // so the rival tied at 1 does not place ahead.
        Game.Run("pass 1 0", "pass 2 0", "pass 2 1", "pass 0 0", "wait 1");
        Assert.Equal(1, GlobalData.iMarioAndrettiNo);
        Assert.Equal(2, GlobalData.iMarkDonohueNo);
        Assert.Equal("2", Game.Find<MainEntryPoint>().txtPos.text);
    }

    [Fact]
    public void LivePosition_EachPlaceOneToFive_ForAnyPlayerName()
    {
        Game.Race();
        MainEntryPoint live = Game.Find<MainEntryPoint>();
        live.stringToEdit = "Alice";
        GlobalData.iAyrtonSennaNo = 2;
        GlobalData.iMarioAndrettiNo = 4;
        GlobalData.iAJFoytNo = 6;
        GlobalData.iMarkDonohueNo = 8;
        // Rivals hold 2, 4, 6 and 8, so each player value falls between them with no tie. 0 gives
        // 5 - 0 = 5th, 3 gives 5 - 1 = 4th, and so on up to 9, which gives 5 - 4 = 1st.
        foreach (int player in new[] { 0, 3, 5, 7, 9 })
        {
            GlobalData.iLewisHamiltonNo = player;
            Game.Run("wait 1");
            Assert.Equal((5 - player / 2).ToString(), live.txtPos.text);
        }
    }

    [Fact]
    public void PauseAndContinue_ChargeAndRefund_FreezeAndFreeTheCars()
    {
        Game.Race();
        PlaySceneController play = PlaySceneController.Instance;
        // Pausing costs 100 coins (5000 to 4900) and freezes every car's position and rotation.
        // The lap clock stands still for the whole second.
        Game.Run("OnPause");
        Assert.Equal(4900, PlayerPrefs.GetInt("Coins"));
        Assert.True(play.CanvasPause.activeSelf && GlobalData.iGamePause && !GlobalData.isStart);
        Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, play.PlayerCarRigidBody01.constraints);
        Assert.All(play.OtherAllPlayerRigidBody01, b => Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, b.constraints));
        int sec = PlayerCar().Sec, mili = PlayerCar().MiliSec;
        Game.Run("wait 1");
        Assert.Equal(sec * 100 + mili, PlayerCar().Sec * 100 + PlayerCar().MiliSec);

        // Continuing refunds the 100 coins and removes all constraints.
        Game.Run("OnContinue");
        Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
        Assert.True(!play.CanvasPause.activeSelf && !GlobalData.iGamePause && GlobalData.isStart);
        Assert.Equal(RigidbodyConstraints.None, play.PlayerCarRigidBody01.constraints);
        Assert.All(play.OtherAllPlayerRigidBody01, b => Assert.Equal(RigidbodyConstraints.None, b.constraints));

        // Going to the menu from pause keeps the 100 coin charge.
        Game.Run("OnPause", "OnMenu", "wait 1.2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(4900, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void Finish_ShowsPlaceStarsAndNext_UnlocksTheNextLevel_CountsTheCoinsUp()
    {
        Game.Race();
        PlaySceneController play = PlaySceneController.Instance;
        // The player finishes first. The screen shows "1" with "st", the first star sprite and
        // "3/45", Next is enabled and SelectLap rises to 2. Two seconds later, 500 coins have been
        // added to 5000.
        Game.Run("pass 0 0", "pass 0 1", "pass 0 2", "pass 0 3", "wait 0.1", "pass 0 4");
        Assert.True(play.CanvasComplete.activeSelf);
        Assert.Equal("1", play.txtCompletePosition.text);
        Assert.Equal("st", play.CS_PositionTxtST.text);
        Assert.Same(play.LevelStarSprites[0], play.GP_StarsImg.sprite);
        Assert.Equal("3/45", play.CS_StarMainText.text);
        Assert.True(play.NextBtn.interactable);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectLap"));
        Game.Run("wait 2");
        Assert.Equal(5500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("5500", play.CS_StoreText.text);
        Assert.Equal("500", play.CS_RM_CoinText.text);
    }

    [Fact]
    public void Finish_CoinsByPlace_UnlockOnlyOnAWinOfTheHighestLevel_StarsNeverPastThree()
    {
        Game.Race();
        PlaySceneController play = PlaySceneController.Instance;
        // Each round fakes a finish through GlobalData flags. Places 2, 1, 1, 3 and 4 pay +300,
        // +500, +500, +100 and -100. Only the first win raises SelectLap from 1 to 2. Stars reach
        // 2, then 3, and stay at 3. Next stays disabled after the second place.
        int[] expected = { 300, 500, 500, 100, -100 };
        int[] places = { 2, 1, 1, 3, 4 };
        int[] selectLap = { 1, 2, 2, 2, 2 };
        int[] stars = { 2, 3, 3, 3, 3 };
        for (int i = 0; i < places.Length; i++)
        {
            int coins = PlayerPrefs.GetInt("Coins");
            GlobalData.iGameOver = true;
            GlobalData.iposition = places[i];
            GlobalData.isFinish = true;
            Game.Run("wait 2");
            Assert.Equal(expected[i], PlayerPrefs.GetInt("Coins") - coins);
            Assert.Equal(selectLap[i], PlayerPrefs.GetInt("SelectLap"));
            Assert.Equal(stars[i], PlayerPrefs.GetInt("AllStars"));
            if (i == 0)
                Assert.False(play.NextBtn.interactable);
        }
        Assert.Equal("-100", play.CS_LP_CoinText.text);
    }

    [Fact]
    public void RaceButtons_ResetSkyboxEngineSoundsMore_RestartNextLevelsAndMenuLoads()
    {
        Game.Race();
        PlaySceneController play = PlaySceneController.Instance;
        // After one waypoint, a reset puts the car back on waypoint 0 wherever it had moved.
        Game.Run("pass 0 0");
        PlayerCar().transform.position = new Vector3(99f, 0f, 0f);
        Game.Run("OnReset");
        Assert.Equal(Waypoint(0).position, PlayerCar().transform.position);
        Game.Run("ChangeSkybox 1");
        Assert.Same(play.MSkybox[1], RenderSettings.skybox);
        // Only the first sound group's engines are muted. The second group keeps its sound.
        Game.Run("StopCarSoundsFunc");
        Assert.True(play.MuteCars01Sounds.All(c => c.engineSoundMuted) && !play.MuteCars02Sounds.Any(c => c.engineSoundMuted));
        Assert.Contains("OpenURL " + GlobalData.More, Game.Run("OnMore"));

        // Restart reloads level 4 with a new controller instance. Next and Levels both log a load
        // of scene 3, and Menu records "GamePlay" as the last scene.
        Game.Run("OnRestart", "wait 1.2");
        Assert.NotSame(play, PlaySceneController.Instance);
        Assert.Equal(4, Application.loadedLevel);
        Assert.Contains("scene 3", Game.Run("OnNext", "wait 1.2"));
        Assert.Contains("scene 3", Game.Run("OnLevels", "wait 1.2"));
        Game.Run("OnMenu", "wait 1.2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("GamePlay", GlobalData.LastSceneName);
    }
}

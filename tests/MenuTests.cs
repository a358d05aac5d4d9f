/*
 * Checks the main menu scene, opened as level 1 through the Game helper. Each check reads the menu
 * controller, the shared SoundScripts instance, GlobalData flags and PlayerPrefs after command
 * strings are run, and searches the returned log for ad requests, alerts and opened links. Every
 * test opens the scene first. The first test also leaves for level 4 and comes back, so it looks
 * up the menu controller again after that load.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenu_ShowsCoinsAdsAndSettings_ZoomsOnce_SlidesButtons_PlaysMenuMusic()
    {
        // The opening log is kept for its ad line. After a return from a race, only the last of
        // its three flags is expected to change.
        string log = Game.Open(1);
        MainSceneController menu = Game.Find<MainSceneController>();
        Assert.Contains("Ads: Top False True False", log);
        // 5000 is the starting balance. The race and shop tests count coins from this same figure.
        Assert.Equal("5000", menu.CS_StoreText.text);
        Assert.False(menu.SettingCanvas.activeSelf);
        Assert.Same(menu.imgSoundOn, menu.BtnSound.sprite);
        Assert.Same(menu.imgBGSoundOn, menu.BtnBGMusic.sprite);
        // After two seconds the intro has finished: the background is back at scale one and the
        // third control button has reached x 1100.
        Game.Run("wait 2");
        Assert.Equal(1f, menu.MM_BG.transform.localScale.x);
        Assert.Equal(1100f, menu.MM_ControlBtn3.transform.position.x, 1);
        Assert.True(SoundScripts.Instance.MainMenu.isPlaying);
        Assert.Equal(1f, SoundScripts.Instance.MainMenu.volume, 1);

        // Back from a race: no zoom, the ad set for the return, menu music over the game music.
        Application.LoadLevel(4);
        // Leaving the race goes through a scene load. The loop steps in 0.02 second waits until
        // level 1 is current and adds each step's log, so the ad line of the return is kept.
        log = Game.Run("wait 0.1", "OnMenu");
        while (Application.loadedLevel != 1)
            log += Game.Run("wait 0.02");
        menu = Game.Find<MainSceneController>();
        // The play button is pinned at (0, 300, 0) before one more step. Control button 1 is then
        // expected at x 1400 and the background at scale one, so no zoom runs on a return.
        menu.MM_PlayBtn.transform.position = new Vector3(0f, 300f, 0f);
        log += Game.Run("wait 0.02");
        Assert.Equal(1400f, menu.MM_ControlBtn1.transform.position.x, 1);
        Assert.Equal(Vector3.one, menu.MM_BG.transform.localScale);
        log += Game.Run("wait 2");
        Assert.Contains("Ads: Top False True True", log);
        Assert.True(SoundScripts.Instance.GamePlay.volume <= 0f);
        Assert.Equal(string.Empty, SoundScripts.Instance.AllScreenStr);
    }

    [Fact]
    public void SoundSettings_FlipFlagIconMuteAndSavedValue_EffectsSilentWhileOff()
    {
        Game.Open(1);
        MainSceneController menu = Game.Find<MainSceneController>();
        SoundScripts sounds = SoundScripts.Instance;
        // One click turns effects off. The flag, the icon, the muted effect sources and the saved
        // "Off" string all change together, and PlaySounds then leaves Coins silent.
        Game.Run("OnSound_click");
        Assert.False(GlobalData.isSound);
        Assert.Same(menu.imgSoundOff, menu.BtnSound.sprite);
        Assert.True(sounds.AllButtons.mute && sounds.Coins.mute);
        Assert.Equal("Off", PlayerPrefs.GetString("isSound"));
        sounds.PlaySounds(sounds.Coins);
        Assert.False(sounds.Coins.isPlaying);

        Game.Run("OnSound_click");
        Assert.True(GlobalData.isSound && !sounds.AllButtons.mute);
        Assert.Equal("On", PlayerPrefs.GetString("isSound"));
        sounds.PlaySounds(sounds.Coins);
        Assert.True(sounds.Coins.isPlaying);

        // The music toggle mutes both the menu and the game music sources, not just the one
        // playing.
        Game.Run("OnBGSound_click");
        Assert.False(GlobalData.iBGSound);
        Assert.Same(menu.imgBGSoundOff, menu.BtnBGMusic.sprite);
        Assert.True(sounds.MainMenu.mute && sounds.GamePlay.mute);
        Assert.Equal("Off", PlayerPrefs.GetString("iBGSound"));
    }

    [Fact]
    public void SettingsAndSteering_PanelToggles_OneModeHighlightedAndDisabled()
    {
        Game.Open(1);
        MainSceneController menu = Game.Find<MainSceneController>();
        // The settings panel opens with the touch button disabled, so touch is the highlighted
        // mode at start.
        Game.Run("OnControll");
        Assert.True(menu.SettingCanvas.activeSelf);
        Assert.False(menu.BtnTouchEvent.enabled);

        // Mode 1 turns on accelerometer steering. Only its button is disabled, and only its sprite
        // takes the _p form.
        Game.Run("ChangeController 1");
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(new[] { true, false, true }, new[] { menu.BtnTouchEvent.enabled, menu.BtnTiltEvent.enabled, menu.BtnSteeringEvent.enabled });
        Assert.Equal(new[] { menu.btn_control1, menu.btn_control2_p, menu.btn_control3 }, new[] { menu.BtnTouch.sprite, menu.BtnTilt.sprite, menu.BtnSteering.sprite });

        Game.Run("ChangeController 2");
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(new[] { true, true, false }, new[] { menu.BtnTouchEvent.enabled, menu.BtnTiltEvent.enabled, menu.BtnSteeringEvent.enabled });

        Game.Run("OnCloseSettingBtn");
        Assert.False(menu.SettingCanvas.activeSelf);
        Game.Run("OnControll");
        Assert.True(menu.SettingCanvas.activeSelf);
    }

    [Fact]
    public void MenuLinks_OpenCarSelectionNameScreenStoreAndStorePageOrAlert()
    {
        Game.Open(1);
        // Without a connection, the rate link raises the alert and opens nothing. Once the ad
        // script reports a connection, the URL is opened.
        string log = Game.Run("OnRAte");
        Assert.Contains("Alert InternetConnection: No InternetConnection...", log);
        Assert.DoesNotContain("OpenURL", log);
        AllAdsScript.Instance.internetConnection = true;
        Assert.Contains("OpenURL " + GlobalData.Rate, Game.Run("OnRAte"));
        Assert.Contains("OpenURL " + GlobalData.More, Game.Run("OnMore"));

        // Opened from the menu, the store sets the banner flag to "Top". From car selection the
        // flag stays empty.
        Game.Run("StoreFunc");
        Assert.Equal("Top", FirstScene.Instance.BannerAdsFlag);
        Assert.True(FirstScene.Instance.StoreScreen.activeSelf);

        Game.Run("OnPlay", "wait 1.2");
        Assert.Equal(2, Application.loadedLevel);
    }
}

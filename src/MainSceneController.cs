/*
 * Runs the main menu. On entry it refreshes the coin label, requests ads according to
 * GlobalData.LastSceneName, syncs the sound and control-scheme buttons, plays a one-time
 * background zoom, slides in three control buttons and starts the menu music. Button handlers then
 * toggle sounds and save them to PlayerPrefs, open and close the settings panel, switch the
 * steering mode in RCC_Settings, and load other scenes behind the loading screen. OnControll and
 * ChangeController must agree on how the two RCC steering flags map to the three control buttons.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using TheNextFlow.UnityPlugins;
using UnityEngine.UI;

public class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// This field is static, so it outlives scene reloads. The background zoom and skid sound in
    /// Start therefore play only on the first menu load of the run.
    /// </summary>
    public static int FirstTimeFlag = 0;
    private iTween.EaseType AllEaseType = iTween.EaseType.easeOutExpo;
    private float ItweenTime = .75f;

    public Text CS_StoreText;

    public GameObject MainCanvas;
    public GameObject SettingCanvas;

    public Sprite imgSoundOn;
    public Sprite imgSoundOff;
    public GameObject btnSound;

    public Sprite imgBGSoundOn;
    public Sprite imgBGSoundOff;
    public GameObject imgBGSound;

    public GameObject MM_BG;
    public GameObject MM_PlayBtn;

    public GameObject MM_ControlBtn;
    public GameObject MM_MoreBtn;
    public GameObject MM_LikeBtn;
    public GameObject CS_StoreBtn;

    public GameObject MM_ChangeNameBtn;

    public GameObject MM_ControlBtn1;
    public GameObject MM_ControlBtn2;
    public GameObject MM_ControlBtn3;

    public UnityEngine.UI.Image BtnSound;
    public UnityEngine.UI.Image BtnBGMusic;

    public UnityEngine.UI.Image BtnTouch;
    public UnityEngine.UI.Image BtnTilt;
    public UnityEngine.UI.Image BtnSteering;

    public Sprite btn_control1;
    public Sprite btn_control1_p;

    public Sprite btn_control2;
    public Sprite btn_control2_p;

    public Sprite btn_control3;
    public Sprite btn_control3_p;

    public UnityEngine.UI.Button BtnTouchEvent;
    public UnityEngine.UI.Button BtnTiltEvent;
    public UnityEngine.UI.Button BtnSteeringEvent;

    public UnityEngine.UI.Text MM_ChangeNameText;

    /// <summary>
    /// Waits TimeVal, then requests a top ad. The fourth argument is true only when returning from
    /// GamePlay or CarSelection, and those branches clear GlobalData.LastSceneName so that variant
    /// fires once. Any other name shows nothing.
    /// </summary>
    private IEnumerator CallAdsFunc(string LastSceneName, float TimeVal)
    {
        yield return new WaitForSeconds(TimeVal);

        if (LastSceneName == string.Empty)
        {
            AllAdsScript.Instance.ShowAllAdsFunc(
                AdPosition.Top,
                false,
                true,
                false,
                false,
                false,
                false);
        }
        else if (LastSceneName == "GamePlay")
        {
            GlobalData.LastSceneName = string.Empty;

            AllAdsScript.Instance.ShowAllAdsFunc(
                AdPosition.Top,
                false,
                true,
                true,
                false,
                false,
                false);
        }
        else if (LastSceneName == "CarSelection")
        {
            GlobalData.LastSceneName = string.Empty;

            AllAdsScript.Instance.ShowAllAdsFunc(
                AdPosition.Top,
                false,
                true,
                true,
                false,
                false,
                false);
        }
    }

    /// <summary>
    /// Rereads the coin count from PlayerPrefs every frame, so a value saved anywhere appears on
    /// the next frame without an explicit refresh call.
    /// </summary>
    void Update()
    {
        SetMainCoinsFunc();
    }
    public void SetMainCoinsFunc()
    {
        CS_StoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    // Use this for initialization
    void Start()
    {
        SetMainCoinsFunc();

        // An empty name shows ads at once. The 1.5 s delay applies only after GamePlay or
        // CarSelection, and any other value starts no ad coroutine.
        if (GlobalData.LastSceneName == string.Empty)
        {
            StartCoroutine(CallAdsFunc(string.Empty, 0f));
        }
        else if (GlobalData.LastSceneName == "GamePlay")
        {
            StartCoroutine(CallAdsFunc("GamePlay", 1.5f));
        }
        else if (GlobalData.LastSceneName == "CarSelection")
        {
            StartCoroutine(CallAdsFunc("CarSelection", 1.5f));
        }

        // Called here for its syncing of sound and control sprites. Its panel toggle is overridden
        // just below, where the settings panel is hidden and SetiingBtn is reset to true. It also
        // plays the button click.
        OnControll();

        MM_ChangeNameText.text = PlayerPrefs.GetString("PlayerName");

        if (GlobalData.isSound)
        {
            BtnSound.sprite = imgSoundOn;
        }
        else
        {
            BtnSound.sprite = imgSoundOff;
        }

        if (GlobalData.isSound)
        {
            BtnBGMusic.sprite = imgBGSoundOn;
        }
        else
        {
            BtnBGMusic.sprite = imgBGSoundOff;
        }

        MainCanvas.SetActive(true);
        SettingCanvas.SetActive(false);
        GlobalData.SetiingBtn = true;

        // Besides setting the sprite, this block applies the saved mute state to SoundScripts,
        // which the earlier sprite-only blocks do not.
        if (GlobalData.isSound)
        {
            BtnSound.sprite = imgSoundOn;
            SoundScripts.Instance.UnMuteSounds();
        }
        else if (!GlobalData.isSound)
        {
            BtnSound.sprite = imgSoundOff;
            SoundScripts.Instance.MuteSounds();
        }

        // The background-music sprite and its mute state follow iBGSound here. This replaces the
        // sprite that was picked from isSound above.
        if (GlobalData.iBGSound)
        {
            BtnBGMusic.sprite = imgBGSoundOn;
            SoundScripts.Instance.UnMuteBGSounds();
        }
        else if (!GlobalData.iBGSound)
        {
            BtnBGMusic.sprite = imgBGSoundOff;
            SoundScripts.Instance.MuteBGSounds();
        }

        GlobalData.isAcc = false;

        // On the first load, MM_BG scales to unit size over 2 s. On later loads it snaps straight
        // to unit scale, so the menu is ready at once.
        if (FirstTimeFlag == 0)
        {
            FirstTimeFlag = 1;

            iTween.ScaleTo(MM_BG.gameObject, iTween.Hash(
                                "x", 1f,
                                "y", 1f,
                                "time", 2f,
                                "easetype", AllEaseType
                                ));

            SoundScripts.Instance.PlaySounds(SoundScripts.Instance.CarSkidding);
        }
        else
        {
            MM_BG.transform.localScale = Vector3.one;
        }

        // Hides the loading screen, which the scene-loading handlers below turn on before each
        // load.
        FirstScene.Instance.VisibleOffLoadingScreen();

        // Each button jumps 300 units right and tweens back. The delays of 0.1, 0.35 and 0.7 s
        // make them arrive one after another.
        StartCoroutine(MoveXYPosFunc(MM_ControlBtn1.gameObject,
            1f,
            0f,
            300f,
            0f,
            .1f));

        StartCoroutine(MoveXYPosFunc(MM_ControlBtn2.gameObject,
            1f,
            0f,
            300f,
            0f,
            .35f));

        StartCoroutine(MoveXYPosFunc(MM_ControlBtn3.gameObject,
            1f,
            0f,
            300f,
            0f,
            .7f));

        // When AllScreenStr is "MainMenu", it is cleared so this branch runs only once, MainMenu
        // starts, and the two SoundScripts ramps act on MainMenu and GamePlay. Otherwise MainMenu
        // starts only if it is not already playing, so revisiting the menu keeps the track going.
        if (SoundScripts.Instance.AllScreenStr == "MainMenu")
        {
            SoundScripts.Instance.AllScreenStr = string.Empty;
            SoundScripts.Instance.PlayBGSounds(SoundScripts.Instance.MainMenu);
            SoundScripts.Instance.AudioIncressFunc(SoundScripts.Instance.MainMenu, 1f, 2f);

            SoundScripts.Instance.AudioDecressFunc(SoundScripts.Instance.GamePlay, 0f, 2f);
        }
        else if (!SoundScripts.Instance.MainMenu.isPlaying)
        {
            SoundScripts.Instance.PlayBGSounds(SoundScripts.Instance.MainMenu);
            SoundScripts.Instance.AudioIncressFunc(SoundScripts.Instance.MainMenu, 1f, 2f);
        }
    }

    public void StoreFunc()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);

        // The banner flag is set before the store screen is shown.
        FirstScene.Instance.BannerAdsFlag = "Top";
        FirstScene.Instance.VisibleOnStoreScreenFunc();
    }

    /// <summary>
    /// Lowers alpha by Speed per second, one step per frame, until alpha is at or below AlphaVal.
    /// The last step is not clamped, so alpha can end slightly under the target. With Speed 2, a
    /// fade from 1 to 0 takes about 0.5 s.
    /// </summary>
    IEnumerator FadeIn(UnityEngine.UI.Image ImgObj, float AlphaVal, float Speed)
    {
        while (ImgObj.color.a > AlphaVal)
        {
            Color objectColor = ImgObj.color;
            ImgObj.color = new Color(objectColor.r, objectColor.g, objectColor.b, objectColor.a - (Time.deltaTime * Speed));

            yield return null;
        }

        yield return null;
    }
    /// <summary>
    /// Raises alpha step by step until it reaches AlphaVal. It can overshoot by up to one frame's
    /// step.
    /// </summary>
    IEnumerator FadeOut(UnityEngine.UI.Image ImgObj, float AlphaVal, float Speed)
    {
        while (ImgObj.color.a < AlphaVal)
        {
            Color objectColor = ImgObj.color;
            ImgObj.color = new Color(objectColor.r, objectColor.g, objectColor.b, objectColor.a + (Time.deltaTime * Speed));

            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// The return target is the object's position at call time, unlike the LineAnimScripts version.
    /// Starting it again mid-tween would therefore settle the object at an intermediate point. The
    /// tween lasts 0.75 s with easeOutExpo.
    /// </summary>
    private IEnumerator MoveXYPosFunc(GameObject MoveObj, float Xpos, float Ypos, float DistanceX, float DistanceY, float TimeVal)
    {
        float currposX = MoveObj.transform.position.x;
        float currposY = MoveObj.transform.position.y;

        if (Xpos != 0f)
        {
            MoveObj.transform.position = new Vector3(MoveObj.transform.position.x + DistanceX,
            MoveObj.transform.position.y,
            MoveObj.transform.position.z);
        }

        if (Ypos != 0f)
        {
            MoveObj.transform.position = new Vector3(MoveObj.transform.position.x,
            MoveObj.transform.position.y + DistanceY,
            MoveObj.transform.position.z);
        }

        MoveObj.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(TimeVal);

        iTween.MoveTo(MoveObj.gameObject, iTween.Hash(
                            "x", currposX,
                            "y", currposY,
                            "time", ItweenTime,
                            "easetype", AllEaseType
                            ));
    }

    //Button_onClick
    public void OnSound_click()
    {
        // The setting is saved as the strings "On" and "Off", not as a bool.
        if (GlobalData.isSound)
        {
            GlobalData.isSound = false;
            BtnSound.sprite = imgSoundOff;
            SoundScripts.Instance.MuteSounds();
            PlayerPrefs.SetString("isSound", "Off");
        }
        else
        {
            GlobalData.isSound = true;
            BtnSound.sprite = imgSoundOn;
            SoundScripts.Instance.UnMuteSounds();
            PlayerPrefs.SetString("isSound", "On");

            if (GlobalData.isSound)
            {
                SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
            }
        }
    }

    public void OnBGSound_click()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        // The background-music setting is saved under "iBGSound" as "On" or "Off".
        if (GlobalData.iBGSound)
        {
            GlobalData.iBGSound = false;
            BtnBGMusic.sprite = imgBGSoundOff;
            SoundScripts.Instance.MuteBGSounds();
            PlayerPrefs.SetString("iBGSound", "Off");
        }
        else
        {
            GlobalData.iBGSound = true;
            BtnBGMusic.sprite = imgBGSoundOn;
            SoundScripts.Instance.UnMuteBGSounds();
            PlayerPrefs.SetString("iBGSound", "On");
        }
    }

    public void OnPlay()
    {
        // Clears LastSceneName before leaving, so a later return to the menu takes the empty-name
        // ad path unless another scene sets it.
        GlobalData.LastSceneName = string.Empty;

        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.PlayClick);

        StartCoroutine(OnPlayEnumFunc());
    }
    public void OnRAte()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        // Both link handlers need a connection. When offline they only show a native alert, whose
        // OK callback just logs a message.
        if (AllAdsScript.Instance.IsInternetConnection() == true)
        {
            Application.OpenURL(GlobalData.Rate);
        }
        else
        {
            MobileNativePopups.OpenAlertDialog("InternetConnection", "No InternetConnection...", "OK", () =>
            {
                Debug.Log("OK was pressed");
            });
        }
    }

    public void OnMore()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        if (AllAdsScript.Instance.IsInternetConnection() == true)
        {
            Application.OpenURL(GlobalData.More);
        }
        else
        {
            MobileNativePopups.OpenAlertDialog("InternetConnection", "No InternetConnection...", "OK", () =>
            {
                Debug.Log("OK was pressed");
            });
        }
    }

    /// <summary>
    /// Shows the loading screen, waits one second, then loads the scene whose build index is the
    /// GameLevelsEnum value. The enum values must therefore match the build order.
    /// </summary>
    private IEnumerator OnPlayEnumFunc()
    {
        FirstScene.Instance.VisibleOnLoadingScreen();
        yield return new WaitForSeconds(1f);

        Application.LoadLevel((int)GlobalData.GameLevelsEnum.CarSelection);
    }

    /// <summary>
    /// Toggles the settings panel on SetiingBtn (true opens it and flips the flag to false), then
    /// reapplies sound sprites and mute state and marks the active steering mode. The two RCC flags
    /// map as follows: neither set means touch, accelerometer only means tilt, and wheel only means
    /// steering. The active button gets its _p sprite and is disabled so it cannot be picked again.
    /// If both flags are true, no button is marked and all three stay enabled.
    /// </summary>
    public void OnControll()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        if (GlobalData.SetiingBtn)
        {
            SettingCanvas.SetActive(true);
            GlobalData.SetiingBtn = false;
        }
        else
        {
            SettingCanvas.SetActive(false);
            GlobalData.SetiingBtn = true;
        }

        if (GlobalData.isSound)
        {
            BtnSound.sprite = imgSoundOn;
            SoundScripts.Instance.UnMuteSounds();
        }
        else
        {
            BtnSound.sprite = imgSoundOff;
            SoundScripts.Instance.MuteSounds();
        }

        if (GlobalData.iBGSound)
        {
            BtnBGMusic.sprite = imgBGSoundOn;
            SoundScripts.Instance.UnMuteBGSounds();
        }
        else
        {
            BtnBGMusic.sprite = imgBGSoundOff;
            SoundScripts.Instance.MuteBGSounds();
        }

        if (RCC_Settings.Instance.useAccelerometerForSteering == false
            && RCC_Settings.Instance.useSteeringWheelForSteering == false)
        {
            BtnTouch.sprite = btn_control1_p;
            BtnTouchEvent.enabled = false;
        }
        else
        {
            BtnTouch.sprite = btn_control1;
            BtnTouchEvent.enabled = true;
        }

        if (RCC_Settings.Instance.useAccelerometerForSteering == true
            && RCC_Settings.Instance.useSteeringWheelForSteering == false)
        {
            BtnTilt.sprite = btn_control2_p;
            BtnTiltEvent.enabled = false;
        }
        else
        {
            BtnTilt.sprite = btn_control2;
            BtnTiltEvent.enabled = true;
        }

        if (RCC_Settings.Instance.useAccelerometerForSteering == false
            && RCC_Settings.Instance.useSteeringWheelForSteering == true)
        {
            BtnSteering.sprite = btn_control3_p;
            BtnSteeringEvent.enabled = false;
        }
        else
        {
            BtnSteering.sprite = btn_control3;
            BtnSteeringEvent.enabled = true;
        }

    }
    /// <summary>
    /// Resetting SetiingBtn to true keeps OnControll's toggle in step, so its next call opens the
    /// panel.
    /// </summary>
    public void OnCloseSettingBtn()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        SettingCanvas.SetActive(false);
        GlobalData.SetiingBtn = true;
    }

    public void MM_ChangeNameBtnFunc()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.PlayClick);

        StartCoroutine(MM_ChangeNameBtnIEnum());
    }

    /// <summary>
    /// Uses the same loading pattern as OnPlayEnumFunc, but targets ChangeName and leaves
    /// LastSceneName untouched.
    /// </summary>
    private IEnumerator MM_ChangeNameBtnIEnum()
    {
        FirstScene.Instance.VisibleOnLoadingScreen();
        yield return new WaitForSeconds(1f);

        Application.LoadLevel((int)GlobalData.GameLevelsEnum.ChangeName);
    }

    /// <summary>
    /// Indexes 0, 1 and 2 select touch, tilt and steering. Each writes the same flag pair that
    /// OnControll reads and updates the three buttons to match. Any other index only plays the
    /// click.
    /// </summary>
    public void ChangeController(int index)
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        switch (index)
        {
            case 0:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                BtnTouchEvent.enabled = false;

                BtnTiltEvent.enabled = true;
                BtnSteeringEvent.enabled = true;

                BtnTouch.sprite = btn_control1_p;
                BtnTilt.sprite = btn_control2;
                BtnSteering.sprite = btn_control3;
                break;
            case 1:
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                BtnTouchEvent.enabled = true;

                BtnTiltEvent.enabled = false;
                BtnSteeringEvent.enabled = true;

                BtnTouch.sprite = btn_control1;
                BtnTilt.sprite = btn_control2_p;
                BtnSteering.sprite = btn_control3;
                break;
            case 2:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                BtnTouchEvent.enabled = true;

                BtnTiltEvent.enabled = true;
                BtnSteeringEvent.enabled = false;

                BtnTouch.sprite = btn_control1;
                BtnTilt.sprite = btn_control2;
                BtnSteering.sprite = btn_control3_p;
                break;
        }
    }
}

/*
 * Runs the car selection screen around the shared 1-based car number GlobalData.iCarNo, which
 * every refresh method reads and which Start resets to 1. Next and Previous step that number and
 * then refresh the name sprite, the arrow buttons, the staggered stat bar and price animations,
 * and the Play and Buy buttons. Meanwhile LateUpdate glides this object toward the chosen car. The
 * PlayerPrefs keys Car01 to Car05 hold each car's price: a nonzero value marks the car as locked,
 * and BuyCarFunc zeroes it after taking the coins. Leaving the screen shows the loading screen,
 * waits one second and loads a scene by build index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TheNextFlow.UnityPlugins;


public class Shop : MonoBehaviour
{	
    #region AllCarsVariable
    public  Text            CS_StoreText;
    public  Text            CS_BuyText;

    public  GameObject      BtnNext;
    public  GameObject      BtnPre;

    public  GameObject      MainCamera;
    public  GameObject      CS_PlayObj;
    public  GameObject      CS_BuyBtn;
    public  GameObject      CS_PrevObj;
    public  GameObject      CS_NextObj;

    public  GameObject      BackObj;

    public  GameObject      CS_CarsInfo;

    public  GameObject      CS_TopBGMain;

    [HideInInspector]
    public  Text            CS_Sportscar;

    [HideInInspector]
    public  Text            CS_PowerP_Text;
    [HideInInspector]
    public  Text            CS_GearboxP_Text;
    [HideInInspector]
    public  Text            CS_WeightP_Text;

    [HideInInspector]
    public  Text            CarTopSpeedText;
    [HideInInspector]
    public  Text            CarAccelerationText;
    [HideInInspector]
    public  Text            CarNitroText;
    [HideInInspector]
    public  Text            CarGripText;

    public  Image           CarTopSpeedLoadingBar;
    public 	Image           CarAccelerationLoadingBar;
    public 	Image           CarNitroLoadingBar;
    public 	Image           CarGripLoadingBar;

    public  Image           CS_CarName;

    private Transform       TargetCar;

    /// <summary>
    /// Entry iCarNo - 1 is the car this object follows. Count also marks the last car for the Next
    /// button.
    /// </summary>
    public List<Transform> Cars = new List<Transform>();

    /// <summary>
    /// When false, the object snaps onto the car in one frame instead of easing toward it.
    /// </summary>
    public  bool            smooth = true;
    /// <summary>
    /// Fraction of the remaining gap closed each LateUpdate. After n frames 0.875^n of the gap is
    /// left, for example about 51% after 5 frames, so the speed depends on frame rate.
    /// </summary>
    private float           s_S = 0.125f;
    /// <summary>
    /// Zero, so the object settles exactly on the car's position.
    /// </summary>
    private Vector3         offset = new Vector3(0f, 0f, 0f);

    private bool            NextBackBtnFlag = true;

    [Header("Display Car Rotation")]
    [SerializeField]
    private Vector3         _defaultDisplayAngle = new Vector3(-90f, -90f, 0f);

    /// <summary>
    /// Shared by MoveXYPosFunc for the tween that returns an object to its spot.
    /// </summary>
    [SerializeField]
    private iTween.EaseType AllEaseType = iTween.EaseType.easeOutExpo;
    private float           ItweenTime = 0.75f;

    #endregion


    
    //**** Car Smartphone movement function ***
    void LateUpdate()
    {
        // Runs in LateUpdate so the target reflects any car movement made during Update. iCarNo
        // must be 1 to Cars.Count.
        Vector3 _smoothVec = Cars[GlobalData.iCarNo - 1].position + offset;

        if (smooth)
        {
            transform.position = Vector3.Lerp(transform.position, _smoothVec, s_S);
        }
        else
        {
            transform.position = _smoothVec;
        }
    }


    /// <summary>
    /// Starts the price count and then four stat bars, spaced 0.15 s apart. Each bar moves from its
    /// current fill to the stat scaled by its own divisor, in steps of 0.025 per frame. For
    /// example, top speed 250 gives a fill of 0.25, reached from 0 in 10 frames.
    /// </summary>
    IEnumerator ChangeCarAllValuesFunc()
    {		
        SetBuyCoinsFunc();

		float TimeNo = 0.15f;

		StartCoroutine(UIAnimationFunc(null, CarTopSpeedLoadingBar, CarTopSpeedLoadingBar.fillAmount, FirstScene.Instance.CarTopSpeed[GlobalData.iCarNo - 1] / 1000f, 0.025f));
		// This paired call passes neither a text nor an image, so its only visible effect is the
		// coin sound played at its start.
		StartCoroutine(UIAnimationFunc(null, null, 0, FirstScene.Instance.CarTopSpeed[GlobalData.iCarNo - 1], FirstScene.Instance.CarTopSpeed[GlobalData.iCarNo - 1] / 10f));
        
		yield return new WaitForSeconds(TimeNo);

		// Acceleration is divided by 10, so a stat of 6 fills the bar to 0.6.
		StartCoroutine(UIAnimationFunc(null, CarAccelerationLoadingBar, CarAccelerationLoadingBar.fillAmount, FirstScene.Instance.CarAcceleration[GlobalData.iCarNo - 1] / 10f, 0.025f));
		StartCoroutine(UIAnimationFunc(null, null, 0, FirstScene.Instance.CarAcceleration[GlobalData.iCarNo - 1], FirstScene.Instance.CarAcceleration[GlobalData.iCarNo - 1] / 10f));
        
		yield return new WaitForSeconds(TimeNo);
        
		// The swipe sound plays between the second and third bars.
		SoundScripts.Instance.PlaySounds(SoundScripts.Instance.LevelSwipe);

		// Nitro is divided by 100, so 45 gives a fill of 0.45.
		StartCoroutine(UIAnimationFunc(null, CarNitroLoadingBar, CarNitroLoadingBar.fillAmount, FirstScene.Instance.CarNitro[GlobalData.iCarNo - 1] / 100f, 0.025f));
		StartCoroutine(UIAnimationFunc(null, null, 0, FirstScene.Instance.CarNitro[GlobalData.iCarNo - 1], FirstScene.Instance.CarNitro[GlobalData.iCarNo - 1] / 10f));
		
		yield return new WaitForSeconds(TimeNo);

		// Grip is divided by 10000, so 7500 gives a fill of 0.75.
		StartCoroutine(UIAnimationFunc(null, CarGripLoadingBar, CarGripLoadingBar.fillAmount, FirstScene.Instance.CarGrip[GlobalData.iCarNo - 1] / 10000f, 0.025f));
		StartCoroutine(UIAnimationFunc(null, null, 0, FirstScene.Instance.CarGrip[GlobalData.iCarNo - 1], FirstScene.Instance.CarGrip[GlobalData.iCarNo - 1] / 10f));

		yield return new WaitForSeconds(TimeNo * 2f);
    }

    /// <summary>
    /// After the delay, shows a bottom ad whose flags depend on the scene the player came from, and
    /// clears LastSceneName in each branch. Any other scene name makes no ad call.
    /// </summary>
    IEnumerator CallAdsFunc(string LastSceneName, float TimeVal)
    {
        yield return new WaitForSeconds(TimeVal);

        if (LastSceneName == "GamePlay")
        {
            GlobalData.LastSceneName = string.Empty;
            AllAdsScript.Instance.ShowAllAdsFunc(GoogleMobileAds.Api.AdPosition.Bottom, false, false, true, false, false, false);           
        }
        else if (LastSceneName == "LevelSelection")
        {
            GlobalData.LastSceneName = string.Empty;
            AllAdsScript.Instance.ShowAllAdsFunc(GoogleMobileAds.Api.AdPosition.Bottom, true, false, true, false, false, false);
        }
        else if (LastSceneName == "")
        {
            GlobalData.LastSceneName = string.Empty;
            AllAdsScript.Instance.ShowAllAdsFunc(GoogleMobileAds.Api.AdPosition.Bottom, true, false, false, false, false, false);
        }
    }

    /// <summary>
    /// Counts the price text up from 0 in steps of a tenth of the price, so 5000 climbs by 500 a
    /// frame and finishes in 10 frames. A price under 10 gives a step of 0, which UIAnimationFunc
    /// raises to 1. An owned car (price 0) leaves the text unchanged.
    /// </summary>
    public void SetBuyCoinsFunc()
    {
        if (GlobalData.iCarNo == 1 && PlayerPrefs.GetInt("Car01") != 0)
            StartCoroutine(UIAnimationFunc(CS_BuyText, null, 0, PlayerPrefs.GetInt("Car01"), PlayerPrefs.GetInt("Car01") / 10));
        else if (GlobalData.iCarNo == 2 && PlayerPrefs.GetInt("Car02") != 0)
            StartCoroutine(UIAnimationFunc(CS_BuyText, null, 0, PlayerPrefs.GetInt("Car02"), PlayerPrefs.GetInt("Car02") / 10));
        else if (GlobalData.iCarNo == 3 && PlayerPrefs.GetInt("Car03") != 0)
            StartCoroutine(UIAnimationFunc(CS_BuyText, null, 0, PlayerPrefs.GetInt("Car03"), PlayerPrefs.GetInt("Car03") / 10));
        else if (GlobalData.iCarNo == 4 && PlayerPrefs.GetInt("Car04") != 0)
            StartCoroutine(UIAnimationFunc(CS_BuyText, null, 0, PlayerPrefs.GetInt("Car04"), PlayerPrefs.GetInt("Car04") / 10));
        else if (GlobalData.iCarNo == 5 && PlayerPrefs.GetInt("Car05") != 0)
            StartCoroutine(UIAnimationFunc(CS_BuyText, null, 0, PlayerPrefs.GetInt("Car05"), PlayerPrefs.GetInt("Car05") / 10));
    }


    #region Button & Sprite Function
    /// <summary>
    /// Refreshes the coin total every frame, so a change made by a purchase or by the store screen
    /// shows without an explicit call.
    /// </summary>
    void Update()
    {      
        SetMainCoinsFunc();
    }

    public void SetMainCoinsFunc()
    {
        CS_StoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    /// <summary>
    /// Opens the link only when a connection is reported. Otherwise a native alert appears whose OK
    /// button only logs.
    /// </summary>
    public void OnMore()
    {
        if (AllAdsScript.Instance.IsInternetConnection())
        {
            SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
            Application.OpenURL(GlobalData.More);
        }
        else
        {
            MobileNativePopups.OpenAlertDialog("InternetConnection", "No InternetConnection...", "OK", delegate
            {
                Debug.Log("OK was pressed");
            });
        }
    }

    public void OnRate()
    {
        if (AllAdsScript.Instance.IsInternetConnection())
        {
            SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
            Application.OpenURL(GlobalData.Rate);
        }
        else
        {
            MobileNativePopups.OpenAlertDialog("InternetConnection", "No InternetConnection...", "OK", delegate
            {
                Debug.Log("OK was pressed");
            });
        }
    }
    #endregion  //---- Button & Sprite Function ----


    #region Game Starting Function
    /// <summary>
    /// Every refresh below reads iCarNo, so it must be reset before them.
    /// </summary>
    void Start()
    {
        GlobalData.iCarNo = 1;     //Initial car was always 1
        ChangePlaynBuyBtnFunc();

        SetMainCoinsFunc();

        StartCoroutine(ChangeCarAllValuesFunc());

        // Only these three previous-scene values lead to an ad. Each one waits 1.5 s so the screen
        // can settle first.
        if (GlobalData.LastSceneName == "GamePlay")
            StartCoroutine(CallAdsFunc("GamePlay", 1.5f));
        else if (GlobalData.LastSceneName == "LevelSelection")
            StartCoroutine(CallAdsFunc("LevelSelection", 1.5f));
        else if (GlobalData.LastSceneName == "")
            StartCoroutine(CallAdsFunc("", 1.5f));

        // The menu music switch happens only when the marker is set, and the marker is cleared so
        // it runs once per arrival.
        if (SoundScripts.Instance.AllScreenStr == "CarSelection")
        {
            SoundScripts.Instance.AllScreenStr = string.Empty;

            SoundScripts.Instance.PlayBGSounds(SoundScripts.Instance.MainMenu);

            // Fades at 2 volume units per second, so the full swing between 0 and 1 takes about
            // half a second.
            SoundScripts.Instance.AudioIncressFunc(SoundScripts.Instance.MainMenu, 1f, 2f);
            SoundScripts.Instance.AudioDecressFunc(SoundScripts.Instance.GamePlay, 0f, 2f);
        }

        ChangeCarNameAndNavBtnsFunc();
        // The loading screen is hidden only after the name, buttons and coins have been set.
        FirstScene.Instance.VisibleOffLoadingScreen();

        // Brings both arrow objects up to full opacity over 0.3 s.
        iTween.FadeTo(CS_PrevObj.gameObject, iTween.Hash("a", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.FadeTo(CS_NextObj.gameObject, iTween.Hash("a", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
    }

    /// <summary>
    /// Buys the shown car when it is locked and affordable. For example, 8000 coins and a Car03
    /// price of 5000 leave 3000 coins and Car03 at 0, and Play replaces Buy. Car 1 has no branch,
    /// and a shortfall also falls to the else branch, so both open the store screen.
    /// </summary>
    public void BuyCarFunc()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);

        if (GlobalData.iCarNo == 2 && PlayerPrefs.GetInt("Car02") != 0 && PlayerPrefs.GetInt("Coins") >= PlayerPrefs.GetInt("Car02"))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - PlayerPrefs.GetInt("Car02"));
            // A zero price is what marks the car as owned for every later check on this screen.
            PlayerPrefs.SetInt("Car02", 0);

            SetMainCoinsFunc();
            ChangePlaynBuyBtnFunc();
        }
        else if (GlobalData.iCarNo == 3 && PlayerPrefs.GetInt("Car03") != 0 && PlayerPrefs.GetInt("Coins") >= PlayerPrefs.GetInt("Car03"))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - PlayerPrefs.GetInt("Car03"));
            PlayerPrefs.SetInt("Car03", 0);

            SetMainCoinsFunc();
            ChangePlaynBuyBtnFunc();
        }
        else if (GlobalData.iCarNo == 4 && PlayerPrefs.GetInt("Car04") != 0 && PlayerPrefs.GetInt("Coins") >= PlayerPrefs.GetInt("Car04"))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - PlayerPrefs.GetInt("Car04"));
            PlayerPrefs.SetInt("Car04", 0);

            SetMainCoinsFunc();
            ChangePlaynBuyBtnFunc();
        }
        else if (GlobalData.iCarNo == 5 && PlayerPrefs.GetInt("Car05") != 0 && PlayerPrefs.GetInt("Coins") >= PlayerPrefs.GetInt("Car05"))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - PlayerPrefs.GetInt("Car05"));
            PlayerPrefs.SetInt("Car05", 0);

            SetMainCoinsFunc();
            ChangePlaynBuyBtnFunc();
        }
        else
        {
            FirstScene.Instance.VisibleOnStoreScreenFunc();
        }
    }

    /// <summary>
    /// Clears the banner marker before opening the store.
    /// </summary>
    public void StoreFunc()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        FirstScene.Instance.BannerAdsFlag = string.Empty;
        FirstScene.Instance.VisibleOnStoreScreenFunc();
    }

    /// <summary>
    /// The marker is set before leaving so that the next scene can tell where the player came from.
    /// </summary>
    public void OnClick_BackBtn()
    {
        GlobalData.LastSceneName = "CarSelection";

        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);

        StartCoroutine(BackScreenFunc());
    }

    IEnumerator BackScreenFunc()
    {
        FirstScene.Instance.VisibleOnLoadingScreen();
        yield return new WaitForSeconds(1f);
        // Loads build index 1 once the loading screen has been visible for a second.
        Application.LoadLevelAsync(1);
    }

    /// <summary>
    /// Lowers alpha by Speed per second until it reaches AlphaVal or less. Speed 2 takes 1 to 0 in
    /// about 0.5 s, and the last step can overshoot below the target.
    /// </summary>
    IEnumerator FadeIn(Image ImgObj, float AlphaVal, float Speed)
    {
        while (ImgObj.color.a > AlphaVal)
        {
            ImgObj.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a - (Time.deltaTime * Speed));
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// The rising counterpart, which raises alpha until it reaches AlphaVal or more.
    /// </summary>
    IEnumerator FadeOut(Image ImgObj, float AlphaVal, float Speed)
    {
        while (ImgObj.color.a < AlphaVal)
        {
            ImgObj.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a + (Time.deltaTime * Speed));
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Jumps the object by DistanceX or DistanceY on each axis whose flag value is nonzero and
    /// resets its scale. After TimeVal it tweens the object back to the x and y it had on entry.
    /// </summary>
    IEnumerator MoveXYPosFunc(GameObject MoveObj, float Xpos, float Ypos, float DistanceX, float DistanceY, float TimeVal)
    {
        float currposX = MoveObj.transform.position.x;
        float currposY = MoveObj.transform.position.y;

        // Xpos and Ypos act only as on or off switches; the jump size comes from the Distance
        // arguments.
        if (Xpos != 0)
            MoveObj.transform.position = new Vector3(MoveObj.transform.position.x + DistanceX, MoveObj.transform.position.y, MoveObj.transform.position.z);

        if (Ypos != 0)
            MoveObj.transform.position = new Vector3(MoveObj.transform.position.x, MoveObj.transform.position.y + DistanceY, MoveObj.transform.position.z);

        MoveObj.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(TimeVal);

        iTween.MoveTo(MoveObj.gameObject, iTween.Hash("x", currposX, "y", currposY, "time", ItweenTime, "easetype", AllEaseType));
    }


    /// <summary>
    /// If iCarNo - 1 is outside the name list, the loop matches nothing and the sprite stays as it
    /// was.
    /// </summary>
    private void	ChangeCarNameAndNavBtnsFunc()
    {
        for (int i = 0; i < FirstScene.Instance.CS_CarNameList.Count; i++)
        {
            if (GlobalData.iCarNo - 1 == i)
            {
                CS_CarName.sprite = FirstScene.Instance.CS_CarNameList[i];
            }
        }

        // The first car wins over the last. With a single car, Previous is disabled and Next stays
        // enabled.
        if (GlobalData.iCarNo <= 1)
        {
            BtnPre.GetComponent<Button>().interactable = false;
            BtnNext.GetComponent<Button>().interactable = true;
        }
        else if (GlobalData.iCarNo >= Cars.Count)
        {
            BtnPre.GetComponent<Button>().interactable = true;
            BtnNext.GetComponent<Button>().interactable = false;
        }
        else
        {
            BtnPre.GetComponent<Button>().interactable = true;
            BtnNext.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// A nonzero price for the shown car shows Buy and hides Play. Any car number above 5 falls to
    /// the else branch and shows Play.
    /// </summary>
    public void	ChangePlaynBuyBtnFunc()
    {
        if ((GlobalData.iCarNo == 1 && PlayerPrefs.GetInt("Car01") != 0) || (GlobalData.iCarNo == 2 && PlayerPrefs.GetInt("Car02") != 0) ||
            (GlobalData.iCarNo == 3 && PlayerPrefs.GetInt("Car03") != 0) || (GlobalData.iCarNo == 4 && PlayerPrefs.GetInt("Car04") != 0) ||
            (GlobalData.iCarNo == 5 && PlayerPrefs.GetInt("Car05") != 0))
        {
            CS_PlayObj.SetActive(false);
            CS_BuyBtn.SetActive(true);
        }
        else
        {
            CS_PlayObj.SetActive(true);
            CS_BuyBtn.SetActive(false);
        }
    }

    /// <summary>
    /// No bound check here; ChangeCarNameAndNavBtnsFunc must disable Next on the last car to keep
    /// iCarNo in range.
    /// </summary>
    public void	Next()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);

        // The number is changed first because the three calls below all read it.
        GlobalData.iCarNo++;
        ChangeCarNameAndNavBtnsFunc();
        StartCoroutine(ChangeCarAllValuesFunc());

        ChangePlaynBuyBtnFunc();
    }

    public void	Previous()
    {
       
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);

        // Relies on Previous being disabled on car 1 to keep iCarNo at or above 1.
        GlobalData.iCarNo--;
        ChangeCarNameAndNavBtnsFunc();
        StartCoroutine(ChangeCarAllValuesFunc());

        ChangePlaynBuyBtnFunc();
    }

    public void	ONSelect_Car()
    {
        GlobalData.LastSceneName = "CarSelection";
        // The race switches its music in on this marker.
        SoundScripts.Instance.AllScreenStr = "GamePlay";

        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.CarSelect);

        StartCoroutine(OnONSelect_CarEnumFunc());
    }

    /// <summary>
    /// Shows the loading screen, waits one second and then loads build index 3.
    /// </summary>
    IEnumerator OnONSelect_CarEnumFunc()
    {
        FirstScene.Instance.VisibleOnLoadingScreen();
        yield return new WaitForSeconds(1f);
        Application.LoadLevelAsync(3);
    }

    #region AnimationFunction
    /// <summary>
    /// Moves CurrCoins toward IncressCoins by Speed per frame and clamps the last step so it lands
    /// exactly on the target. A text takes precedence over an image. For example, a fill going from
    /// 0 to 0.25 at 0.025 takes 10 frames.
    /// </summary>
    public IEnumerator UIAnimationFunc(Text ChangeText, Image ChangeImg, float CurrCoins, float IncressCoins, float Speed)
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.Coins);

        // A step of zero or less would never reach the target, so it is replaced by 1.
        if (Speed <= 0)
            Speed = 1.0f;

        // Equal values skip both loops and write nothing.
        if (CurrCoins < IncressCoins)
        {
            while (CurrCoins < IncressCoins)
            {
                CurrCoins = CurrCoins + Speed;

                if (CurrCoins > IncressCoins)
                    CurrCoins = IncressCoins;

                if (ChangeText != null)      // For Text Animation
                    ChangeText.text = CurrCoins.ToString();
                else if (ChangeImg != null)    // For Image Animation
                    ChangeImg.fillAmount = CurrCoins;

                yield return null;
            }
        }
        else
        {
            while (CurrCoins > IncressCoins)
            {
                CurrCoins = CurrCoins - Speed;

                if (CurrCoins < IncressCoins)
                    CurrCoins = IncressCoins;

                if (ChangeText != null)      // For Text Animation
                    ChangeText.text = CurrCoins.ToString();
                else if (ChangeImg != null)    // For Image Animation
                    ChangeImg.fillAmount = CurrCoins;

                yield return null;
            }
        }

        yield return null;
    }

    #endregion //---- Animation Function END -----
    #endregion //---- Game Starting Function END ----
}

/*
 * Runs the first scene. Start writes default saved values only where keys are missing, copies the
 * sound settings into GlobalData, and after a short delay loads either the name screen or the
 * menu. Other methods open and close the store panel, record race stars, and fade a background
 * image together with two tire images. Instance is assigned in Start, so other scripts can reach
 * this object through it only after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class FirstScene : MonoBehaviour
{
    public static FirstScene Instance;
    public GameObject StoreScreen;
    public GameObject NotEnoughCoinsScreen;
    public Text CS_StoreText;
    public Text RS_MainStarText;
    public List<int> LevelCoinsList = new List<int>();

    public Image BlackBG;
    public Image TireImg;
    public Image TireBGImg;

    public List<string> CarNameCategory = new List<string>();
    public List<float> CarPower = new List<float>();
    public List<float> CarGearbox = new List<float>();
    public List<float> CarWeight = new List<float>();
    public List<float> CarTopSpeed = new List<float>();
    public List<float> OtherCarTopSpeed = new List<float>();
    public List<float> CarAcceleration = new List<float>();
    public List<float> CarNitro = new List<float>();
    public List<float> CarGrip = new List<float>();

    public List<Sprite> CS_CarNameList = new List<Sprite>();

    public string BannerAdsFlag = string.Empty;

    /// <summary>
    /// Shared close handler for any panel: it plays the button sound and hides the object it is
    /// given.
    /// </summary>
    public void AllScreenCloseFunc(GameObject ScreenObj)
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        ScreenObj.SetActive(false);
    }

    public void VisibleOnStoreScreenFunc()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        StoreScreen.SetActive(true);
        // Saved totals are read each time the store opens, so the labels show any change made
        // since the last visit.
        RS_MainStarText.text = PlayerPrefs.GetInt("AllStars").ToString() + "/45";
        CS_StoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void VisibleOffStoreScreenFunc()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        // When BannerAdsFlag names a position, closing the store requests a banner there. The flag
        // is cleared first, so a second close does not request it again.
        if (BannerAdsFlag == "Top")
        {
            BannerAdsFlag = string.Empty;
            AllAdsScript.Instance.ShowAllAdsFunc(AdPosition.Top, false, true, false, false, false, false);
        }
        else if (BannerAdsFlag == "Bottom")
        {
            BannerAdsFlag = string.Empty;
            AllAdsScript.Instance.ShowAllAdsFunc(AdPosition.Bottom, false, true, false, false, false, false);
        }
        StoreScreen.SetActive(false);
    }

    /// <summary>
    /// Stars for this finish are 3, 2 and 1 for places 1 to 3, else 0. Each level keeps its best,
    /// and only a gain over it is added to AllStars, so a level never counts more than 3.
    /// </summary>
    public void UpdateAllStarValueFunc()
    {
        // Worked example: iposition 2 gives 4 - 2 = 2 stars, while iposition 0 or 5 gives 0.
        int Stars = (GlobalData.iposition >= 1 && GlobalData.iposition <= 3) ? 4 - GlobalData.iposition : 0;
        int BestStars = PlayerPrefs.GetInt("LevelStars" + GlobalData.iLevelNo);
        if (Stars > BestStars)
        {
            PlayerPrefs.SetInt("LevelStars" + GlobalData.iLevelNo, Stars);
            // Example: a best of 1 and a new result of 3 add 2 to AllStars, so AllStars stays
            // equal to the sum of the per-level bests.
            PlayerPrefs.SetInt("AllStars", PlayerPrefs.GetInt("AllStars") + Stars - BestStars);
        }
    }

    void Start()
    {
        Instance = this;
        // The label is set before the AllStars default below, but GetInt returns 0 for a missing
        // key, so a first run still shows 0/45.
        RS_MainStarText.text = PlayerPrefs.GetInt("AllStars").ToString() + "/45";

        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;

        // Each default below is written only when its key is missing, so saved progress survives
        // later launches.
        if (!PlayerPrefs.HasKey("RemoveADS"))
        {
            PlayerPrefs.SetString("RemoveADS", "No");
        }

        if (!PlayerPrefs.HasKey("AllStars"))
        {
            PlayerPrefs.SetInt("AllStars", 0);
        }

        if (!PlayerPrefs.HasKey("Coins"))
        {
            // A new player starts with 5000 coins, and each CarNN key gets its starting value
            // once.
            PlayerPrefs.SetInt("Coins", 5000);
        }

        if (!PlayerPrefs.HasKey("Car01"))
        {
            PlayerPrefs.SetInt("Car01", 0);
        }

        if (!PlayerPrefs.HasKey("Car02"))
        {
            PlayerPrefs.SetInt("Car02", 10000);
        }

        if (!PlayerPrefs.HasKey("Car03"))
        {
            PlayerPrefs.SetInt("Car03", 15000);
        }

        if (!PlayerPrefs.HasKey("Car04"))
        {
            PlayerPrefs.SetInt("Car04", 20000);
        }

        if (!PlayerPrefs.HasKey("Car05"))
        {
            PlayerPrefs.SetInt("Car05", 25000);
        }

        if (!PlayerPrefs.HasKey("SelectLap"))
        {
            PlayerPrefs.SetInt("SelectLap", 1);
        }

        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            PlayerPrefs.SetString("PlayerName", string.Empty);
        }

        if (!PlayerPrefs.HasKey("isSound"))
        {
            PlayerPrefs.SetString("isSound", "On");
        }

        if (!PlayerPrefs.HasKey("iBGSound"))
        {
            PlayerPrefs.SetString("iBGSound", "On");
        }

        // Any stored value other than On turns the matching flag off.
        if (PlayerPrefs.GetString("isSound") == "On")
        {
            GlobalData.isSound = true;
        }
        else
        {
            GlobalData.isSound = false;
        }

        if (PlayerPrefs.GetString("iBGSound") == "On")
        {
            GlobalData.iBGSound = true;
        }
        else
        {
            GlobalData.iBGSound = false;
        }

        // With no saved name, the scene waits 0.5 s before loading. Otherwise it waits 0.1 s.
        if (PlayerPrefs.GetString("PlayerName") == string.Empty)
        {
            StartCoroutine(CallFirstSceneFunc(0.5f));
        }
        else
        {
            StartCoroutine(CallFirstSceneFunc(0.1f));
        }
    }

    IEnumerator CallFirstSceneFunc(float TimeVal)
    {
        yield return new WaitForSeconds(TimeVal);
        // The name is read again after the wait, so the choice follows whatever value is saved at
        // that moment.
        if (PlayerPrefs.GetString("PlayerName") == string.Empty)
        {
            // An empty player name opens the name screen, build index 5. Any other name opens
            // index 1, so the build order of scenes must match.
            Application.LoadLevelAsync((int)GlobalData.GameLevelsEnum.ChangeName);
        }
        else
        {
            Application.LoadLevelAsync(1);
        }
    }

    public void VisibleOnLoadingScreen()
    {
        print("VisibleOnLoadingScreen");
        // At speed 2, alpha rises from 0 to 1 in about 0.5 s.
        StartCoroutine(FadeOut(BlackBG, 1, 2));
    }

    public void VisibleOffLoadingScreen()
    {
        print("VisibleOffLoadingScreen");
        // The background is forced to opaque white first, so the fade toward 0 always starts at
        // alpha 1 and lasts about 0.5 s at speed 2.
        BlackBG.color = new Color(1, 1, 1, 1);
        StartCoroutine(FadeIn(BlackBG, 0, 2));
    }

    public IEnumerator CallMainMenuSceneFunc()
    {
        yield return new WaitForSeconds(1.5f);
        // After 1.5 s this loads build index 1, the same scene that CallFirstSceneFunc opens when
        // a name is saved.
        Application.LoadLevelAsync(1);
    }

    public IEnumerator FadeIn(Image ImgObj, float AlphaVal, float Speed)
    {
        // The loop runs while alpha stays above the target, so it also ends when a step lands
        // exactly on it. Alpha does not settle exactly on the target.
        while (ImgObj.color.a > AlphaVal)
        {
            if (ImgObj.color.a > AlphaVal)
            {
                ImgObj.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a - Time.deltaTime * Speed);
                // Both tire images take the background's rgb and its already-lowered alpha minus
                // one more step, so they stay one step more transparent than the background.
                TireImg.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a - Time.deltaTime * Speed);
                TireBGImg.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a - Time.deltaTime * Speed);
            }
            yield return null;
        }
        yield return null;
    }

    public IEnumerator FadeOut(Image ImgObj, float AlphaVal, float Speed)
    {
        // This mirrors FadeIn. With a target of 1, the loop exits once alpha reaches 1.
        while (ImgObj.color.a < AlphaVal)
        {
            if (ImgObj.color.a < AlphaVal)
            {
                ImgObj.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a + Time.deltaTime * Speed);
                // Here the tires again run one step ahead of the background, this time one step
                // more opaque.
                TireImg.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a + Time.deltaTime * Speed);
                TireBGImg.color = new Color(ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a + Time.deltaTime * Speed);
            }
            yield return null;
        }
        yield return null;
    }

    public IEnumerator Game_name_ani()
    {
        // The fade is started but not awaited. After 0.5 s the current scene reloads, and at speed
        // 1.5 alpha has risen by about 0.75 by then.
        StartCoroutine(FadeOut(BlackBG, 1, 1.5f));
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevelAsync(Application.loadedLevel);
    }
}

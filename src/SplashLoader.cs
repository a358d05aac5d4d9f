/*
 * Starts loading build index 4 as soon as the scene begins. Each frame until loading is done, it
 * shows the progress as a whole-number percentage and as a bar fill.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashLoader : MonoBehaviour 
{
    #region Normal Loader variable
    public  Text percText;
    protected AsyncOperation asyncLoad;
    protected bool sessionHasBegun;
    #endregion // End Normal Loader variable

    #region Bar Loader variable
    public Image Bar;
    #endregion // End Bar Loader variable

    void Start()
    {
        ClickAsync();
    }

    #region Bar Loader function

    public void ClickAsync()
    {
        StartCoroutine(LoadLevelWithBar());
    }

    IEnumerator LoadLevelWithBar()
    {
        asyncLoad = Application.LoadLevelAsync(4);

        while (!asyncLoad.isDone)
        {
            // The fraction is truncated to a whole percentage, so a progress of 0.905 shows "90".
            percText.text = ((int)(asyncLoad.progress * 100)).ToString();
            Bar.fillAmount = asyncLoad.progress;

            yield return null;
        }	
    }
    #endregion //End Bar Loader function
}

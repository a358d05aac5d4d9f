using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Name screen: shows the saved name and saves the typed one as PlayerName before the main menu opens.
/// </summary>
public class ChangeName : MonoBehaviour
{
    public InputField CN_NameInput;

    void Start()
    {
        CN_NameInput.text = PlayerPrefs.GetString("PlayerName");
        FirstScene.Instance.VisibleOffLoadingScreen();
    }

    public void OnOK()
    {
        SoundScripts.Instance.PlaySounds(SoundScripts.Instance.AllButtons);
        // An empty name is not saved, and the screen stays.
        if (CN_NameInput.text.Trim() == string.Empty)
        {
            return;
        }
        PlayerPrefs.SetString("PlayerName", CN_NameInput.text.Trim());

        StartCoroutine(OnOKEnumFunc());
    }

    /// <summary>
    /// The one-second wait lets the loading screen show before scene 1 loads.
    /// </summary>
    IEnumerator OnOKEnumFunc()
    {
        FirstScene.Instance.VisibleOnLoadingScreen();
        yield return new WaitForSeconds(1f);
        Application.LoadLevelAsync(1);
    }
}

/*
 * Holds one persistent set of named audio sources that other screens reach through Instance.
 * Effects play only while sound is on. Music always plays, and PlayBGSounds mutes or unmutes both
 * tracks from the music setting. Fades run as coroutines on this persistent object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoundScripts : MonoBehaviour {

    #region SoundVariable
    public static SoundScripts Instance;
    public AudioSource AllButtons;
    public AudioSource CarChange;
    public AudioSource CarSelect;
    public AudioSource GamePlay;    
    public AudioSource Go;
    public AudioSource LevelSwipe;
    public AudioSource MainMenu;
    public AudioSource Swoosh;
    public AudioSource CarSkidding;
    public AudioSource PlayClick;
    public AudioSource StartBlink;
    public AudioSource StartGo;
    public AudioSource wrong_way;
    public AudioSource Coins;

    /// <summary>
    /// Scene marker that other screens set and check to decide when to switch music.
    /// </summary>
    public string AllScreenStr = string.Empty;
    #endregion

    #region Function For Mute and UnMute Sounds

    void Awake()
    {
        // Only the first hub is kept: a copy that a later scene load creates destroys its object.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        // Keeps this object alive across scene loads, so Instance stays valid.
        DontDestroyOnLoad(this);
        Instance = this;
    }

    public void PlaySounds(AudioSource SoundIn)
    {
        // An effect is skipped entirely when sound is off, not muted.
        if(GlobalData.isSound)
            SoundIn.Play();
    }

    public void StopSounds(AudioSource SoundIn)
    {
        SoundIn.Stop();
    }

    /// <summary>
    /// Play and Mute and Unmute the both BG sounds 
    /// </summary>
    public void PlayBGSounds(AudioSource SoundIn)
    {
        // Music starts regardless of the setting and is muted or unmuted right after, so a track
        // keeps playing and can be unmuted later.
        SoundIn.Play();

        if(GlobalData.iBGSound)
            UnMuteBGSounds();
        else
            MuteBGSounds();
    }

    /// <summary>
    /// Covers seven effect sources. Other sources keep their own mute state.
    /// </summary>
    public void MuteSounds()
    {
        AllButtons.mute = true;
        CarChange.mute = true;
        CarSelect.mute = true;
        Go.mute = true;
        LevelSwipe.mute = true;
        wrong_way.mute = true;
        Coins.mute = true;
    }

    public void UnMuteSounds()
    {
        AllButtons.mute = false;
        CarChange.mute = false;
        CarSelect.mute = false;
        Go.mute = false;
        LevelSwipe.mute = false;
        wrong_way.mute = false;
        Coins.mute = false;
    }

    /// <summary>
    /// Affects only the two music tracks, separately from the effects.
    /// </summary>
    public void MuteBGSounds()
    {
        MainMenu.mute = true;
        GamePlay.mute = true;
    }

    public void UnMuteBGSounds()
    {
        MainMenu.mute = false;
        GamePlay.mute = false;
    }

    public void AudioDecressFunc(AudioSource AudioObj, float Value, float Speed)
    {
        // The fade runs on this persistent object, so it continues through a scene load.
        StartCoroutine(AudioDecress(AudioObj, Value, Speed));
    }

    IEnumerator AudioDecress(AudioSource AudioObj, float Value, float Speed)
    {
        // Lowers volume by Speed per second until it reaches Value or less. Value must be within 0
        // to 1, because volume is clamped to that range and could not go lower.
        while (AudioObj.volume > Value)
        {
            AudioObj.volume -= (Time.deltaTime * Speed);
            yield return null;
        }

        yield return null;
    }

    public void AudioIncressFunc(AudioSource AudioObj, float Value, float Speed)
    {
        StartCoroutine(AudioIncress(AudioObj, Value, Speed));
    }

    /// <summary>
    /// Raises volume until it reaches Value or more, so Value must not exceed 1.
    /// </summary>
    IEnumerator AudioIncress(AudioSource AudioObj, float Value, float Speed)
    {
        while (AudioObj.volume < Value)
        {
            AudioObj.volume += (Time.deltaTime * Speed);
            yield return null;
        }

        yield return null;
    }
    #endregion //---- Function For Mute and UnMute Sounds END ----
}

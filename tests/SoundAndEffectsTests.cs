/*
 * Checks the SoundScripts hub and several visual effect scripts. The hub stays a single shared
 * instance across scene loads. It mutes and unmutes the effect sources, starts music muted while
 * music is off, and fades a source's volume. The effects part opens the menu, then car selection,
 * then the race scene. In each it measures the moving line, the turntable, the car lights, the map
 * arrow, the shadow, the popup spin and the frame time label.
 */
using UnityEngine;
using Xunit;

public class SoundAndEffectsTests
{
    [Fact]
    public void SoundHub_OneInstanceKept_MutesEffectsAndMusic_MusicStartsMuted_FadesVolume()
    {
        Game.Open(2);
        SoundScripts sounds = SoundScripts.Instance;
        Assert.True(sounds.gameObject);
        Assert.Single(Object.FindObjectsOfType<SoundScripts>());
        // Loading another scene must leave one hub, and it must be the same instance.
        Application.LoadLevel(0);
        Game.Run("wait 0.02");
        Assert.Single(Object.FindObjectsOfType<SoundScripts>());
        Assert.Same(sounds, SoundScripts.Instance);

        // MuteSounds covers effect sources such as AllButtons and wrong_way but leaves CarSkidding
        // audible.
        sounds.MuteSounds();
        Assert.True(sounds.AllButtons.mute && sounds.wrong_way.mute && !sounds.CarSkidding.mute);
        sounds.UnMuteSounds();
        Assert.False(sounds.AllButtons.mute);

        // With music off, the track still plays but muted, and the menu track is muted too.
        GlobalData.iBGSound = false;
        sounds.PlayBGSounds(sounds.GamePlay);
        Assert.True(sounds.GamePlay.isPlaying && sounds.GamePlay.mute && sounds.MainMenu.mute);
        GlobalData.iBGSound = true;
        sounds.PlayBGSounds(sounds.GamePlay);
        Assert.False(sounds.GamePlay.mute);

        // One second after fading toward 0, the volume is at or below 0. Fading up toward 0.5 ends
        // between 0.5 and 0.55.
        sounds.AudioDecressFunc(sounds.GamePlay, 0f, 2f);
        Game.Run("wait 1");
        Assert.True(sounds.GamePlay.volume <= 0f);
        sounds.AudioIncressFunc(sounds.GamePlay, 0.5f, 2f);
        Game.Run("wait 1");
        Assert.InRange(sounds.GamePlay.volume, 0.5f, 0.55f);
    }

    [Fact]
    public void Effects_LightsFade_LineRepeats_ArrowAndShadowFollow_TurntableAndBoostersSpin_FpsReadout()
    {
        Game.Open(1);
        Transform line = Game.Find<LineAnimScripts>().transform;
        // A second line is added at the origin. Over 200 steps of 0.02 seconds, the menu line
        // never goes below x 200 and jumps back by more than 900, and the added line reaches x
        // 1000.
        Transform lineAtZero = new GameObject("LineAtZero").AddComponent<LineAnimScripts>().transform;
        float lowest = line.position.x, last = lowest, farthest = 0f;
        bool repeated = false;
        for (int frame = 0; frame < 200; frame++)
        {
            Game.Run("wait 0.02");
            lowest = System.Math.Min(lowest, line.position.x);
            repeated |= line.position.x - last > 900f;
            last = line.position.x;
            farthest = System.Math.Max(farthest, lineAtZero.position.x);
        }
        Assert.Equal(200f, lowest, 1);
        Assert.True(repeated);
        Assert.Equal(1000f, farthest, 1);

        Game.Run("OnPlay", "wait 1.2");
        Transform turntable = Game.Find<Rotate>().transform;
        float turn = turntable.eulerAngles.y;
        Game.Run("wait 0.2");
        // The turntable gains 10 degrees in 0.2 seconds.
        Assert.Equal(turn + 10f, turntable.eulerAngles.y, 1);

        Game.Open(4);
        CarsLight lights = Game.Find<CarsLight>();
        Game.Run("wait 1.2");
        // Car light alpha is full at 1.2 seconds and zero by 2.7 seconds.
        Assert.True(lights.LeftLightMat.material.color.a >= 1f && lights.RightLightMat.material.color.a >= 1f);
        Game.Run("wait 1.5");
        Assert.True(lights.LeftLightMat.material.color.a <= 0f);

        // The arrow sits 50 above its car, (3, 0, 70) giving (3, 50, 70), and faces 30 + 180 =
        // 210. The shadow keeps only the player's 45 degree yaw. The popup turns 1 degree per
        // step, and a 0.02 step reads as 20.0 ms, or 1 / 0.02 = 50 fps.
        Transform car = PlaySceneController.Instance.MainCarsObjs[0].transform.GetChild(2);
        car.position = new Vector3(3f, 0f, 70f);
        car.eulerAngles = new Vector3(0f, 30f, 0f);
        Transform player = PlaySceneController.Instance.MainCarsObjs[0].transform.GetChild(0);
        player.eulerAngles = new Vector3(10f, 45f, 0f);
        float spin = Game.Find<PopUp>().transform.eulerAngles.y;
        Game.Run("wait 0.02");
        Transform arrow = PlaySceneController.Instance.MapPoint[2].transform;
        Assert.Equal(new Vector3(3f, 50f, 70f), arrow.position);
        Assert.Equal(210f, arrow.eulerAngles.y);
        Assert.Equal(new Vector3(0f, 45f, 0f), player.GetChild(0).eulerAngles);
        Assert.Equal(spin + 1f, Game.Find<PopUp>().transform.eulerAngles.y, 2);
        Assert.Contains("20.0 ms (50 fps)", GUI.labels);
    }
}

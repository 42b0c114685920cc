/*
 * Covers the pause screen, GameManager's orientation and joystick camera handling, and the save
 * helper's flags. Pause, resume and quit are pressed through Scenes.buttons and their effects read
 * from FadePanel's fields; the pause fade is checked while Time.time stands still, which shows it
 * runs on unscaled time.
 */
using Cinemachine;
using SylaLio;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void PauseStopsAimAndTimeWhileItsFadeRunsOnUnscaledTimeAndResumeUndoesIt()
    {
        Load("Level1", 5.1f);
        FadePanel pause = Find<FadePanel>("Pause");
        Animator menuAnimator = pause.menuObjects[0].GetComponent<Animator>();
        Scenes.buttons["pause"]();
        Assert.False(pause._reflect.enabled);
        Assert.False(pause._playerLineRenderer.enabled);
        Assert.False(pause._joystick.activeSelf);
        Assert.True(pause.menuObjects[0].activeSelf);
        Assert.True(pause.setActiveObj.activeSelf);
        float time = Time.time;
        Engine.Run(0.25f);
        // _fade is near 0 at 0.25 s and at 10 by 0.6 s, while Time.time stays where pausing froze
        // it.
        Assert.Equal(0, pause.mat.GetFloat("_fade"), 1);
        Engine.Run(0.35f);
        Assert.Equal(10, pause.mat.GetFloat("_fade"));
        Assert.Equal(time, Time.time);
        Assert.True(menuAnimator.GetBool("isOn"));

        // Resume runs the fade down to -10 over about 0.6 s and lets time flow again.
        Scenes.buttons["resume"]();
        Assert.True(pause._reflect.enabled);
        Assert.False(menuAnimator.GetBool("isOn"));
        Engine.Run(0.3f);
        Assert.True(pause.setActiveObj.activeSelf); // hidden only when the fade ends
        Engine.Run(0.3f);
        Assert.Equal(-10, pause.mat.GetFloat("_fade"));
        Assert.False(pause.setActiveObj.activeSelf);
        Assert.True(Time.time > time);

        Scenes.buttons["quit"]();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void OrientationSetsTheResolutionTheCameraKeepsItsWidthAndTheJoystickShakesCameraOne()
    {
        Load("Level1", 0.1f);
        Camera camera = Find<Camera>("Main Camera");
        float width = camera.orthographicSize * camera.aspect;
        // Portrait gives a 1080-wide screen within two frames, and the orthographic size changes
        // so size times aspect, the camera's half width in world units, stays the same.
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Engine.Run(2 / 60f);
        Assert.Equal(1080, Screen.width);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(width, camera.orthographicSize * camera.aspect, 3);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Engine.Frame(1 / 60f);
        Assert.Equal(1920, Screen.width);

        GameManager manager = Find<GameManager>("GameManager");
        CinemachineBasicMultiChannelPerlin perlin = manager._virtualCams[1].GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        Assert.Equal(9, manager._virtualCams[1].m_Priority);
        // While the joystick is active, camera 1 rises from priority 9 to 11 with amplitude 0.5;
        // once it is off, both noise gains return to 0 and the priority to 9.
        manager._joystick.SetActive(true);
        Engine.Frame(1 / 60f);
        Assert.Equal(11, manager._virtualCams[1].m_Priority);
        Assert.Equal(0.5f, perlin.m_AmplitudeGain);
        manager._joystick.SetActive(false);
        Engine.Run(0.1f);
        Assert.Equal(9, manager._virtualCams[1].m_Priority);
        Assert.Equal(0, perlin.m_AmplitudeGain);
        Assert.Equal(0, perlin.m_FrequencyGain);
    }

    [Fact]
    public void SavedFlagsReadBackAndAMissingOrNegativeKeyReadsFalse()
    {
        // GetBool reads the PlayerPrefs int under its key: -1 reads false, as does a key never
        // set. A three-flag array read back at length four gives false for the fourth.
        save.SetBool("Sound", true);
        Assert.True(save.GetBool("Sound"));
        Assert.False(save.GetBool("Missing"));
        PlayerPrefs.SetInt("Negative", -1);
        Assert.False(save.GetBool("Negative"));
        save.SetBoolArray("Levels", new[] { true, false, true });
        Assert.Equal(new[] { true, false, true, false }, save.GetBoolArray("Levels", 4));
    }
}

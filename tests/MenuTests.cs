/*
 * Covers the main menu and the moves between it and the levels: the counter carried over from a
 * finished Level1, the end message after Level3, the camera drag, portal picking, the menu panel,
 * title, music, transitions, title mask and button logging. Clicks go through Input.mousePosition
 * in screen pixels and the mouse button, and the panel and menu buttons are pressed through the
 * callbacks Scenes.buttons holds.
 */
using System.Linq;
using SylaLio;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// A press frame and then a release frame, so code that acts when the button comes up, such as
    /// picking a portal, reacts on the second.
    /// </summary>
    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(1 / 60f);
        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Frame(1 / 60f);
    }

    [Fact]
    public void FinishedLevelsCounterSurvivesIntoTheMenuOpensTheNextPortalAndAReplayReplacesIt()
    {
        // Finishing Level1 with one rune carries its counter object into the menu, where Count1
        // shows its text, Portal2 opens fully and Portal3 stays locked.
        Load("Level1", 0.1f);
        Touch(-3, 0.5f); // the rune
        Touch(6, 0.5f, 1.6f); // the door
        Engine.Run(3.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Player"));
        GameObject counter = GameObject.Find("CollectblesCount1");
        Assert.Equal(1, counter.GetComponent<CollectibleCount>().count);
        Assert.Equal("1 runes", Find<TMP_Text>("Count1").text);
        Assert.Equal(1, Find<SpriteRenderer>("Portal2").color.a);
        Assert.True(Find<BoxCollider>("Portal2").enabled);
        Assert.False(Find<BoxCollider>("Portal3").enabled);

        // Loading Level1 again destroys the carried counter, and the level's own one, found by its
        // tag, starts from zero.
        Load("Level1", 0.1f);
        Assert.False(counter);
        Assert.Equal(0, CollectibleCount.FindWithTag("Collectibles1").count);
    }

    [Fact]
    public void MenuAfterLevelThreeWithRunesPlaysTheEndMessageAndKeepsTheFirstTaggedCopy()
    {
        // Before Level3 the end message has no state; after Level3 with a rune it plays, and only
        // the menu's first EventSystem keeps the tag.
        Load("MainMenu", 0.1f);
        GameObject eventSystem = GameObject.Find("EventSystem");
        Assert.Null(Find<Animator>("EndMessage").state);
        Load("Level3", 0.1f);
        Touch(-3, 0.5f);
        Load("MainMenu", 0.1f);
        Assert.Equal("EndMessageAnimation", Find<Animator>("EndMessage").state);
        Assert.Same(eventSystem, GameObject.FindGameObjectsWithTag("EventSystem").Single());
    }

    [Fact]
    public void DragMovesTheCameraWithinItsBoundsUnlessTheMenuPanelIsOn()
    {
        // Dragging from the centre to the left edge moves the camera right, opposite the pointer.
        Load("MainMenu", 0.1f);
        Transform camera = GameObject.Find("Main Camera").transform;
        Input.mousePosition = new Vector3(960, 540, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(1 / 60f);
        Input.mousePosition = new Vector3(0, 540, 0); // half a screen: 10 units at a drag speed of 20
        Engine.Run(2);
        Near(new Vector3(10, 0, 0), camera.position, 0.05f);
        Assert.True(Find<CameraDrag>("Main Camera")._dragoAudio.isPlaying);
        // A pointer this far off screen would carry the camera well past 30, so stopping at 30
        // shows the drag's bound.
        Input.mousePosition = new Vector3(-10000, 540, 0);
        Engine.Run(2);
        Near(new Vector3(30, 0, 0), camera.position, 0.05f);
        Input.SetKey(KeyCode.Mouse0, false);

        // With the panel on, the same drag leaves the camera at 30.
        Scenes.buttons["panel"]();
        Input.mousePosition = new Vector3(960, 540, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(1 / 60f);
        Input.mousePosition = new Vector3(1920, 540, 0);
        Engine.Run(1);
        Near(new Vector3(30, 0, 0), camera.position, 0.05f);
    }

    [Fact]
    public void ReleaseOverAnOpenPortalLoadsItsLevelAfterTheTransition()
    {
        Load("MainMenu", 0.1f);
        // (960, 540) is the screen's centre, over Portal2, still locked because no level has been
        // finished, so nothing loads.
        Click(960, 540); // Portal2, locked
        Engine.Run(1.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Click(528, 540); // Portal1
        // Picking Portal1 starts the transition, its launch sound and music fade state 2; Level1
        // arrives between 0.9 and 1.1 s later.
        Assert.True(Find<Animator>("Transition").GetBool("_switch"));
        Assert.True(Find<SceneRepository>("Portal1")._launchAudio.isPlaying);
        Assert.Equal(2, Find<MusicController>("Music").fadeState);
        Engine.Run(0.9f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuPanelShowsItsObjectsBlocksLevelPickingAndStopsTheAim()
    {
        Load("MainMenu", 0.1f);
        FadeMainMenuPanel panel = Find<FadeMainMenuPanel>("Panel");
        // The panel button sets the fade and camera flags but keeps enableWithMenu hidden until a
        // frame sees _fadeValue at 0; while the panel is on, a click on Portal1 loads nothing, and
        // a second press clears the camera flag.
        Scenes.buttons["panel"]();
        Assert.True(panel._animator.GetBool("Fade"));
        Assert.True(panel.cameraAnimator.GetBool("isOn"));
        Assert.False(panel.enableWithMenu[0].activeSelf);
        panel._fadeValue = 0; // where the panel's animation takes it
        Engine.Frame(1 / 60f);
        Assert.Equal(0, panel._panelMaterial.GetFloat("_fade"));
        Assert.True(panel.enableWithMenu[0].activeSelf);
        Click(528, 540);
        Engine.Run(1.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Scenes.buttons["panel"]();
        Assert.False(panel.cameraAnimator.GetBool("isOn"));

        // In a level the same button turns the aim and the player's effects off, and a second
        // press turns them back on.
        Load("Level1", 5.1f);
        Reflect reflect = Find<Reflect>("Player");
        Scenes.buttons["panel"]();
        Assert.False(reflect.enabled);
        Assert.False(Find<PlayerFXManager>("Player").enabled);
        Scenes.buttons["panel"]();
        Assert.True(reflect.enabled);
        Assert.True(Find<PlayerFXManager>("Player").enabled);
    }

    [Fact]
    public void TitleIsLaunchedAfterASecondAndTheMusicFadesInThenOut()
    {
        // The title is launched between 0.9 and 1.1 s; the music is then fading in, holds at state
        // 1 once full, and after state 2 is set it fades out for between 1.9 and 2.1 s before
        // reaching state 3.
        Load("MainMenu", 0.9f);
        Animator title = Find<Animator>("Title");
        Assert.False(title.GetBool("gameAsBeenLaunched"));
        Engine.Run(0.2f);
        Assert.True(title.GetBool("gameAsBeenLaunched"));
        MusicController music = Find<MusicController>("Music");
        float volume = music.music.volume;
        Assert.InRange(volume, 0.3f, 0.99f);
        Engine.Run(1.5f);
        Assert.Equal(1, music.fadeState); // faded in, and held
        volume = music.music.volume;
        music.fadeState = 2;
        Engine.Run(1.9f);
        Assert.True(music.music.volume < volume);
        Assert.Equal(2, music.fadeState);
        Engine.Run(0.2f);
        Assert.Equal(3, music.fadeState);
    }

    [Fact]
    public void BackMenuAndLoadReturnToTheMenuAfterTheirTransition()
    {
        // Level1 opens with the reverse transition flag set; the menu button loads MainMenu
        // between 0.9 and 1.1 s later, and LoadMenu from the menu replaces its camera within 1.1
        // s.
        Load("Level1", 0.1f);
        Assert.True(Find<Animator>("Transition").GetBool("_switchReverse"));
        Scenes.buttons["menu"]();
        Engine.Run(0.9f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        GameObject camera = GameObject.Find("Main Camera");
        Find<Load>("Transition").LoadMenu();
        Engine.Run(1.1f);
        Assert.False(camera);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TitleMaskDilatesOverFiveSecondsInPlayAndTakesTheFinalValueInTheEditor()
    {
        // At 2.5 s the dilation is still between -1 and its end; by 5.5 s it has reached 0, so
        // shade is 1 in play, while outside play it follows shade at once.
        Load("MainMenu", 2.5f);
        MaskEnabler mask = Find<MaskEnabler>("TitleMask");
        Assert.InRange(mask.m.GetFloat("_FaceDilate"), -0.9f, -0.1f);
        Engine.Run(3);
        Assert.Equal(0, mask.m.GetFloat("_FaceDilate")); // -1 + shade
        Application.isPlaying = false;
        mask.shade = 0.5f;
        Engine.Frame(1 / 60f);
        Assert.Equal(-0.5f, mask.m.GetFloat("_FaceDilate"));
    }

    [Fact]
    public void HighlightedButtonLogsEachFrame()
    {
        // Between enter and exit the button logs a line each frame: two frames give two lines, and
        // the two frames after exit add none.
        Load("MainMenu", 0.1f);
        ButtonHilighted button = Find<ButtonHilighted>("PanelButton");
        button.OnPointerEnter();
        Engine.Run(2 / 60f);
        button.OnPointerExit();
        Engine.Run(2 / 60f);
        Assert.Equal(2, output.ToString().Split('\n').Count(line => line == "Selectable is Highlighted"));
    }
}

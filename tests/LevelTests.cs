/*
 * Drives the levels through the shared GameTest helpers: each test loads a scene, runs the engine
 * for set seconds, moves the player with Touch or aims with Pointer and the mouse button, then
 * reads the components' fields. Triggers, the fragile wall, the checkpoint, runes and lives, the
 * door, the dash and the bad rune each get one test. The times handed to Load and Run sit just
 * before or just after the delays the assertions expect, so moving a delay in the game means
 * moving the matching numbers here. Field and Perlin reach private audio sources and camera noise
 * channels.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Stores, in order, each callback TriggerPlayer hands it, so a test can check which callbacks
    /// ran and in what sequence.
    /// </summary>
    class Recorder : TriggerPlayer
    {
        public readonly List<string> calls = new List<string>();
        public override void OnEnter(PlayerCollisionController player) => calls.Add("enter");
        public override void WhileIn(PlayerCollisionController player) => calls.Add("in");
        public override void OnExit(PlayerCollisionController player) => calls.Add("exit");
    }

    [Fact]
    public void TriggerWithinReachGetsEnterThenWhileInThenExit()
    {
        GameObject player = new GameObject("Player");
        // A mask of 1 takes in layer 0 only, where Zone sits; OtherLayer on layer 8 falls outside
        // it, so its recorder must stay empty throughout.
        player.AddComponent<PlayerCollisionController>()._layerMask = 1;
        GameObject zone = new GameObject("Zone");
        zone.AddComponent<BoxCollider2D>();
        Recorder recorder = zone.AddComponent<Recorder>();
        GameObject otherLayer = new GameObject("OtherLayer") { layer = 8 };
        otherLayer.AddComponent<BoxCollider2D>();
        Recorder outOfMask = otherLayer.AddComponent<Recorder>();
        Touch(0.95f, 0); // 0.45 from the box: out of reach
        Assert.Empty(recorder.calls);
        // At 0.85 the player is 0.35 from the box's edge, within reach: the first frame gives
        // enter and the second gives in, then moving to x = 3 gives exit.
        Touch(0.85f, 0, 2 / 60f);
        Touch(3, 0);
        Assert.Equal(new[] { "enter", "in", "exit" }, recorder.calls);
        Assert.Empty(outOfMask.calls);
    }

    [Fact]
    public void FragileWallLosesOneLifeATouchAndThenNoLongerStopsThePath()
    {
        Load("Level1", 0.1f);
        FragileWall wall = Find<FragileWall>("FragileWall");
        Material material = wall.GetComponent<SpriteRenderer>().material;
        // (-0.8, -2) lies against the wall; one touch leaves _life at 1, starts the first
        // particles and the wall sound, sets the fracture to 0.5 and shakes camera 0.
        Touch(-0.8f, -2);
        Assert.Equal(1, wall._life);
        Assert.True(wall._particles[0].isPlaying);
        Assert.True(Find<PlayerCollisionController>("Player")._fragileWallAudio.isPlaying);
        Assert.Equal(0.5f, material.GetFloat("_FractureScale"));
        Assert.Equal(4, Perlin(0).m_AmplitudeGain);

        // Stepping away to x = -3 between touches makes each return a fresh entry, so the
        // cooldown, not a lasting stay, is what the next check tests.
        Touch(-3, -2);
        Touch(-0.8f, -2, 1); // a new touch within the 0.5 s cooldown, then a stay past it
        Assert.Equal(1, wall._life);
        Touch(-3, -2);
        // With the cooldown over, this touch takes the last life, switching to the second particle
        // system and a fracture scale of 0.
        Touch(-0.8f, -2);
        Assert.Equal(0, wall._life);
        Assert.True(wall._particles[1].isPlaying);
        Assert.Equal(0, material.GetFloat("_FractureScale"));

        // Four seconds later the collider is off, and aiming through the wall's place at (-7, -2)
        // leaves Reflect's path with two points, which this test reads as the path no longer
        // stopping there.
        Touch(-3, -2, 4);
        Assert.False(wall.GetComponent<Collider2D>().enabled);
        Pointer(-7, -2);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Run(0.1f);
        Assert.Equal(2, Find<Reflect>("Player").points.Count);
    }

    [Fact]
    public void CheckpointMovesTheRespawnPointSoTheNextRespawnIsThere()
    {
        // (2, 0.5) holds the checkpoint and moves RespawnPoint there, so after the 2.1 s respawn
        // wait the player returns to it rather than to (-3, -2), where the death test finds it.
        Load("Level1", 5.1f);
        Touch(2, 0.5f);
        Near(new Vector3(2, 0.5f, 0), GameObject.Find("RespawnPoint").transform.position);
        Touch(3, -3.5f); // the death zone
        Engine.Run(2.1f);
        Near(new Vector3(2, 0.5f, 0), Player.position);
    }

    [Fact]
    public void RuneCountsShowsTheNextOrbitingRuneAndGivesALife()
    {
        Load("Level1", 0.1f);
        Touch(-3, 0.5f);
        CollectibleCount count = Find<CollectibleCount>("CollectblesCount1");
        Assert.Equal(1, count.count);
        Assert.Equal("1 runes", count.textMesh.text);
        RuneIndicatorController runes = Find<RuneIndicatorController>("RuneIndicator");
        Assert.Equal(1, runes.lifeStock);
        Assert.True(runes.runeRandomRotation[0].gameObject.activeSelf);
        Assert.False(runes.runeRandomRotation[1].gameObject.activeSelf);
        Assert.True(Find<ParticleSystem>("Particles3").isPlaying);

        // The rune bumps PlayerIn: its scale is past 1.1 after 0.05 s and back at 1 after 0.25 s
        // in all.
        Transform playerIn = GameObject.Find("PlayerIn").transform;
        Engine.Run(0.05f);
        Assert.True(playerIn.localScale.x > 1.1f);
        Engine.Run(0.2f);
        Assert.Equal(1, playerIn.localScale.x); // the bump goes back to where it was

        Transform orbit = runes.runeRandomRotation[0].transform;
        Vector3 start = orbit.position;
        float radius = Vector3.Distance(start, Player.position);
        Engine.Run(1);
        Assert.Equal(radius, Vector3.Distance(orbit.position, Player.position), 3);
        // The angle swept comes from the chord between start and end points, 2·asin(chord / 2r); a
        // chord of 0.5 on a radius of 1 gives about 29 degrees, inside the 20 to 50 range.
        double degrees = 2 * Math.Asin(Vector3.Distance(start, orbit.position) / 2 / radius) * 180 / Math.PI;
        Assert.InRange(degrees, 20, 50);
    }

    [Fact]
    public void DeathTakesALifeRespawnsThePlayerAndWithNoneLeftReloadsTheLevel()
    {
        // One rune gives one life; the death zone takes it, fades that rune, stops its turning and
        // turns the player's collisions off until the respawn 2.1 s later.
        Load("Level1", 5.1f);
        Touch(-3, 0.5f);
        Touch(3, -3.5f);
        RuneIndicatorController runes = Find<RuneIndicatorController>("RuneIndicator");
        RuneRandomRotation rune = runes.runeRandomRotation[0];
        Assert.Equal(0, runes.lifeStock);
        Assert.Equal("Fade", rune.GetComponent<Animator>().state);
        Assert.False(rune.isRotating);
        Assert.False(Find<PlayerCollisionController>("Player").enabled);
        Engine.Run(2.1f);
        Assert.False(rune.gameObject.activeSelf);
        Near(new Vector3(-3, -2, 0), Player.position);
        Assert.True(Find<PlayerCollisionController>("Player").enabled);
        // Aim stays off right after the respawn and is back within 2.5 s, by which time the
        // player's fade is rising.
        Assert.False(Find<Reflect>("Player").enabled);
        Engine.Run(2.5f);
        Assert.True(Find<Reflect>("Player").enabled);
        Assert.True(Find<PlayerAnimationManager>("Player")._fadeValue > 0.3f);

        // The shot's hits are sent by hand: a hit on Eye changes nothing, while a hit on the
        // player takes lifeStock to -1, leading to the death title and then a reload of Level1
        // with lifeStock back at 0.
        GameObject shot = GameObject.Find("Shot"), player = Player.gameObject;
        shot.SendMessage("OnParticleCollision", GameObject.Find("Eye")); // not on the player's layer
        Assert.Equal(0, runes.lifeStock);
        shot.SendMessage("OnParticleCollision", player);
        Assert.Equal(-1, runes.lifeStock);
        Engine.Frame(1 / 60f); // a second death soon after a respawn: nothing left over brings the player back
        Assert.False(Find<PlayerAnimationManager>("Player")._isAppear);
        Engine.Run(1.6f);
        Assert.True(Find<BackMenu>("Transition").DeathTitle.activeSelf);
        Engine.Run(4);
        // Unity's bool conversion is false for a destroyed object, so this checks that the reload
        // destroyed the old player.
        Assert.False(player);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Find<RuneIndicatorController>("RuneIndicator").lifeStock);
    }

    [Fact]
    public void DoorOpensAfterAStayOfMoreThanOneAndAHalfSecondsAndEndsTheLevel()
    {
        Load("Level1", 5.1f);
        OpenDoor door = Find<OpenDoor>("Door");
        ScreenShake shake = Find<ScreenShake>("ScreenShakeManager");
        // A one-second stay at the door raises camera 2 to priority 11, plays the activation sound
        // and grows PlayerOut; leaving before 1.5 s drops the priority to 8 and stops the sound.
        Touch(6, 0.5f, 1);
        Assert.Equal(11, shake._cam[2].Priority);
        Assert.True(door._activationAudio.isPlaying);
        Assert.True(GameObject.Find("PlayerOut").transform.localScale.x > 1.2f);
        Touch(-3, -2); // leaving early
        Assert.Equal(8, shake._cam[2].Priority);
        Assert.False(door._activationAudio.isPlaying);

        // A 1.6 s stay finishes the level; the menu arrives between 2.9 and 3.1 s later.
        Touch(6, 0.5f, 1.6f);
        Assert.False(door.enabled);
        Assert.Equal(2, Perlin(2).m_FrequencyGain);
        Assert.True(Find<LevelFinished>("CollectblesCount1").levelIsFinished);
        Assert.True(Find<PlayerAnimationManager>("Player").levelIsFinish);
        Engine.Run(2.9f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HeldButtonChargesAndReleaseStartsTheDashEffects()
    {
        Load("Level1", 5.1f);
        PlayerFXManager fx = Find<PlayerFXManager>("Player");
        Pointer(-1, -2);
        Input.SetKey(KeyCode.Mouse0, true);
        // The held frame shows Canalisation; the release frame removes it, turns the charge sound
        // off and starts the dash sounds, and within 0.5 s the dash sound is off again.
        Engine.Frame(1 / 60f);
        Assert.NotNull(GameObject.Find("Canalisation"));
        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Frame(1 / 60f);
        Assert.Null(GameObject.Find("Canalisation"));
        Assert.False(Field<AudioSource>(fx, "charge").enabled);
        Assert.True(Field<AudioSource>(fx, "startDash").isPlaying);
        Assert.True(Field<AudioSource>(fx, "dash").enabled);
        Engine.Run(0.5f);
        Assert.False(Field<AudioSource>(fx, "dash").enabled);
        fx.WallCollisionFX();
        Assert.True(Find<ParticleSystem>("Particles4").isPlaying);
    }

    [Fact]
    public void BadRuneShrinksThenFiresAndTheEyeAndThePlayerTurn()
    {
        Load("Level1", 1);
        BadRune badRune = Find<BadRune>("BadRune");
        Assert.True(badRune._particle.isPlaying);
        // One second after loading the bad rune is part way through shrinking, and it has fired by
        // 2.1 s.
        Assert.InRange(badRune._badRune.transform.localScale.x, 0.71f, 0.99f);
        Assert.False(badRune._shotAudio.isPlaying);
        Engine.Run(1.1f);
        Assert.True(badRune._shotAudio.isPlaying);

        Transform eye = GameObject.Find("Eye").transform;
        Near((Player.position - eye.position).normalized, eye.rotation * Vector3.forward);
        // After one frame with the joystick's Horizontal at 1, the player faces (1, 0, 0) as seen
        // from where it stands.
        Find<GameManager>("GameManager")._joystick.GetComponent<Joystick>().Horizontal = 1;
        Engine.Frame(1 / 60f);
        Near((new Vector3(1, 0, 0) - Player.position).normalized, Player.rotation * Vector3.forward);
    }

    /// <summary>
    /// Reads a private instance field by name; a wrong name makes GetField return null and the call
    /// throw NullReferenceException.
    /// </summary>
    static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    /// <summary>
    /// Camera 0 is the one the wall shakes and camera 2 the one the door sets.
    /// </summary>
    static CinemachineBasicMultiChannelPerlin Perlin(int camera) =>
        Find<ScreenShake>("ScreenShakeManager")._cam[camera].GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
}

/*
 * Runs the player's appear and fade cycle and the timing of first spawn, death and respawn. Each
 * frame Update eases the sprites' shader "_Fade" value toward shown or hidden, based on _isAppear,
 * levelIsFinish and isFirstSpawn. The WaitForSpawn and Respawn coroutines are what set _isAppear
 * back to true. playerIsDead clears _isAppear and disables collisions, so the following frames
 * fade the player and start Respawn, which moves it back and re-enables collisions and Reflect
 * input in stages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SylaLio;
using UnityEngine.SceneManagement;

public class PlayerAnimationManager : MonoBehaviour
{
    public SpriteRenderer[] _sprite;
    public bool _isAppear = false;
    /// <summary>
    /// SmoothDamp targets 1.1 and -0.1, past both ends, so the value actually crosses 1 or 0
    /// instead of only creeping toward them.
    /// </summary>
    public float _fadeValue;
    /// <summary>
    /// Velocity shared by PlayerAppear and PlayerFade, so a change of direction starts from the
    /// current speed.
    /// </summary>
    private float _velocity;
    public GameObject _playerOut;
    public GameObject _playerIn;
    public Respawn _respawn;
    public TrailRenderer _trail;

    public AudioSource _spawnAudio;
    public AudioSource _respawnAudio;

    public bool levelIsFinish = false;

    public Animator switchAnimator;
    public RuneIndicatorController runeIndicatorController;

    void Start()
    {
        // Input stays off until WaitForSpawn turns it on.
        gameObject.GetComponent<Reflect>().enabled = false;

        PlayerFade();

        StartCoroutine(WaitForSpawn());
    }

    void Update()
    {
        if (_isAppear == true)
        {
            PlayerAppear();
        }
        else if (levelIsFinish == true && _isAppear == false)
        {
            PlayerFade();
        }
        else if (_isAppear == false && isFirstSpawn == false) 
        {
            PlayerFade();
            // This branch repeats every frame while _isAppear is false, so Respawn is started
            // only when none is running.
            if (!isRespawning) StartCoroutine(Respawn());
        }
    }
    bool isFirstSpawn = true;
    bool isRespawning;
    public void PlayerAppear()
    {
        _fadeValue = Mathf.SmoothDamp(_fadeValue, 1.1f, ref _velocity, 1f);
        // _sprite needs at least two entries; any entry beyond index 1 is not faded.
        _sprite[0].material.SetFloat("_Fade", _fadeValue);
        _sprite[1].material.SetFloat("_Fade", _fadeValue);
    }

    public void PlayerFade()
    {
        _fadeValue = Mathf.SmoothDamp(_fadeValue, -0.1f, ref _velocity, 1f);
        _sprite[0].material.SetFloat("_Fade", _fadeValue);
        _sprite[1].material.SetFloat("_Fade", _fadeValue);
    }

    public void PlayerReset()
    {
        _playerIn.transform.Rotate(0,0,-1, Space.Self);
        _playerOut.transform.ReScale(new Vector3(1,1,0), 0.15f, 0, EaseType.InOut, EaseFunc.Quard);
    }

    public void PlayerActivated()
    {        
        _playerIn.transform.Bump(new Vector3(1.1f, 1.1f, 0f), 0.15f, 0.0f, EaseType.Cloche, EaseFunc.Quard);
        _playerIn.transform.Rotate(0, 0, -4, Space.Self);

        _playerOut.transform.ReScale(new Vector3(1.3f, 1.3f, 0), 0.15f, 0, EaseType.InOut, EaseFunc.Quard);
        _playerOut.transform.Rotate(0, 0, 3, Space.Self);
    }

    public void PlayerBump()
    {
        _playerIn.transform.Bump(new Vector3(1.4f, 1.4f, 0f), 0.15f, 0.0f, EaseType.Cloche, EaseFunc.Quard);
        _playerOut.transform.Bump(new Vector3(1.4f, 1.4f, 0f), 0.15f, 0.0f, EaseType.Cloche, EaseFunc.Quard);
    }

    public void playerIsDead()
    {
            _isAppear = false;

            // The life is taken before OnDeathController runs, so it sees the reduced count;
            // collisions stay off until Respawn turns them back on.
            runeIndicatorController.lifeStock --;
            runeIndicatorController.OnDeathController();

            gameObject.GetComponent<PlayerCollisionController>().enabled = false;
    }

    public void PlayerIsFading()
    {
        _isAppear = false;
    }

    public void LevelIsFinish (bool boolValue)
    {
        levelIsFinish = boolValue;
    }


    /// <summary>
    /// Timeline after a death: spawn sound at 0.5 s, teleport and collisions at 2 s, trail and
    /// fade-in at 2.5 s, input at 4.5 s. The trail is off during the teleport, so no streak is
    /// drawn to the respawn point.
    /// </summary>
    IEnumerator Respawn()
    {
        isRespawning = true;
        gameObject.GetComponent<Reflect>().enabled = false;
        _trail.enabled = false;

        _spawnAudio.PlayDelayed(0.5f);
        yield return new WaitForSeconds(2f);
        _respawn.RespawnPlayer();
        gameObject.GetComponent<PlayerCollisionController>().enabled = true;

        yield return new WaitForSeconds(0.5f);

        _trail.enabled = true;
        _isAppear = true;

        yield return new WaitForSeconds(2f);

        gameObject.GetComponent<Reflect>().enabled = true;
        isRespawning = false;
    }

    /// <summary>
    /// The first spawn waits 5 s in total. It sets isFirstSpawn last so that Update does not take
    /// the respawn branch before then.
    /// </summary>
    IEnumerator WaitForSpawn()
    {
        yield return new WaitForSeconds(4f);

        _respawnAudio.Play();

        yield return new WaitForSeconds(1f);

        gameObject.GetComponent<Reflect>().enabled = true;
        _isAppear = true;
        isFirstSpawn = false;
    }

    public void LaunchReturnToMenu() 
    {
        StartCoroutine(ReturnToMenu());
    }

    IEnumerator ReturnToMenu()
    {
        // The 1 s after starting "Switch" gives that animation time to play before the scene
        // changes.
        yield return new WaitForSeconds(2f);
        switchAnimator.Play("Switch");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("MainMenu");
    }
}

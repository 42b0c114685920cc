/*
 * Player trigger that opens a door once the player has stayed inside for 1.5 seconds. Entering
 * records the time, raises camera 2's priority and plays an activation sound. While the player is
 * inside, the player animation and a shake run until the time is up. Then the component disables
 * itself, resets the player, shakes harder, lowers the camera and invokes onEndTime. Leaving early
 * restores the camera and stops the sound.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;

public class OpenDoor : TriggerPlayer
{
    public float _time = 0;

    [SerializeField] private ParticleSystem _explosionParticle;

    ScreenShake _screenShake;

    public UnityEvent onEndTime;

    bool _isOpen;

    public AudioSource _activationAudio;

    private void Start()
    {
        // Requires an object named ScreenShakeManager with a ScreenShake component to be in the
        // scene at Start.
        _screenShake = GameObject.Find("ScreenShakeManager").GetComponent<ScreenShake>();
    }
    public override void OnEnter(PlayerCollisionController player)
    {
        base.OnEnter(player);
        
        // Once the door is open, re-entering still runs the base handling but starts neither the
        // timer nor the sound again.
        if (!_isOpen)
        {
            Debug.Log("enter at : " + Time.time.ToString());

            _screenShake._cam[2].Priority = 11;

            _time = Time.time;

            _activationAudio.Play();
        }

    }

    public override void OnExit(PlayerCollisionController player)
    {
        
        base.OnExit(player);
        // Exit restores priority 8 and stops the sound, even after the door has opened.
        _screenShake._cam[2].Priority = 8;
        _activationAudio.Stop();
    }


    public override void WhileIn(PlayerCollisionController player)
    {
        
        // Returns early once the door has opened and the component has disabled itself.
        if (!enabled)
            return;
        if (Time.time - _time < 1.5f)
        {
            player.GetComponent<PlayerAnimationManager>().PlayerActivated();
            _screenShake.CameraShake(2,4, 0.2f, 0.1f);
            
        }
        // At exactly 1.5 seconds neither branch runs for that frame.
        if(Time.time - _time > 1.5f)
        {
            _isOpen = true;
            Debug.Log("stayed too long : " + _time.ToString());
            enabled = false;
            player.GetComponent<PlayerAnimationManager>().PlayerReset();
            _screenShake.CameraShake(2, 2, 4, 1f);
            _screenShake._cam[2].Priority = 8;
            onEndTime.Invoke();
        }
    }
}

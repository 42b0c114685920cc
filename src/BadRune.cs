/*
 * Fires on a fixed period. Each time the period elapses it plays the particle system and starts a
 * coroutine that shrinks the rune toward 0.7 over one period, then plays the shot sound and bumps
 * the rune.
 */
using SylaLio;
using System.Collections;
using UnityEngine;

public class BadRune : MonoBehaviour
{
    public float _fireRate;
    private float _nextFire;
    public ParticleSystem _particle;
    public GameObject _badRune;
    public AudioSource _loadingAudio;
    public AudioSource _shotAudio;

    private void Update()
    {
        // _nextFire starts at 0, so the first shot happens on the first frame.
        if(Time.time > _nextFire)
        {
            
            _nextFire = Time.time + _fireRate;
            _particle.Play();
            StartCoroutine(WaitForRescale());
        }

    }

    IEnumerator WaitForRescale()
    {
        // ResetScale runs before ReScale so that every cycle's shrink starts from the same reset
        // state.
        _badRune.transform.ResetScale();
        _badRune.transform.ReScale(new Vector3(0.7f, 0.7f,0),_fireRate);
        yield return new WaitForSeconds(_fireRate);
        _shotAudio.Play();
        _badRune.transform.Bump(new Vector3(1.4f, 1.4f, 0));
        
    }
}

/*
 * Plays the player's charge and dash feedback. While the left mouse button is held, the channel
 * particle and charge sounds are on, and release plays the dash-start sound. The dash sound is
 * enabled only while the linked Reflect reports movement.
 */
using UnityEngine;
using SylaLio;

public class PlayerFXManager : MonoBehaviour
{
    [SerializeField] private GameObject _canalisationParticle;
    [SerializeField] private ParticleSystem[] _particles;

    [SerializeField] private AudioSource charge;
    [SerializeField] private AudioSource chargeLoop;
    [SerializeField] private AudioSource startDash;
    [SerializeField] private AudioSource dash;

    public Reflect reflect;

    void Start()
    {
        // Replaces the serialized array with every ParticleSystem on this object and its children,
        // so indices 3 and 4 used below depend on hierarchy order.
        _particles = gameObject.GetComponentsInChildren<ParticleSystem>();
    }

    void Update()
    {
        DashCanalisationFX();

        if (reflect.isMoving == true)
        {
            dash.enabled = true;
        }
        else
        {
            dash.enabled = false;
        }
    }

    public void DashCanalisationFX()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            _canalisationParticle.SetActive(true);

            charge.enabled = true;
            chargeLoop.enabled = true;
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            _canalisationParticle.SetActive(false);

            charge.enabled = false;
            chargeLoop.enabled = false;

            startDash.Play();
        }

    }

    public void RuneFX()
    {
        _particles[3].Play();
    }

    public void WallCollisionFX()
    {
        _particles[4].Play();
    }
}

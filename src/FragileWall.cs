/*
 * Holds a wall's hit points and its vulnerability. Once _life is exactly zero, Update disables the
 * 2D collider. Cooldown, started as a coroutine by a caller, makes the wall invulnerable for half
 * a second.
 */
using System.Collections;
using UnityEngine;

public class FragileWall : MonoBehaviour
{
    public int _life = 2;
    public ParticleSystem[] _particles;
    public bool _vunerability = true;

    void Start()
    {
        // Replaces any particles assigned in the inspector with those found on this object and its
        // children.
        _particles = gameObject.GetComponentsInChildren<ParticleSystem>();
        
    }

    void Update()
    {
        // Only exactly zero triggers this; SetLife accepts any value, so a negative life leaves
        // the collider on.
        if (_life == 0)
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }

    public void SetLife(int life)
    {
        _life = life;
    }

    public int GetLife()
    {
        return _life;
    }



    public void SetVunerability(bool vunerability)
    {
        _vunerability = vunerability;
    }

    public IEnumerator Cooldown()
    {
        SetVunerability(false);

        yield return new WaitForSeconds(0.5f);

        SetVunerability(true);
    }
}

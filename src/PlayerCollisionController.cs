/*
 * Detects the player's overlaps each frame with a circle cast of radius 0.4 at its position,
 * filtered by _layerMask. Hits are sorted into fragile walls, which lose a life on each new
 * contact, and TriggerPlayer objects, which receive OnEnter, WhileIn and OnExit calls. Both kinds
 * are tracked by comparing this frame's hits with the previous frame's. An object that stays in
 * contact is therefore neither damaged nor entered again.
 */
using System.Collections.Generic;
using UnityEngine;
using SylaLio;

public class PlayerCollisionController : MonoBehaviour
{
    public GameObject[] _player;
    private float velocity;

    List<TriggerPlayer> _inCollision = new List<TriggerPlayer>();
    List<FragileWall> _destructibles = new List<FragileWall>();
    public LayerMask _layerMask;
    public ScreenShake _screenShake;

    public PlayerFXManager _fxManager;
    Vector2 _direction;

    public AudioSource _fragileWallAudio;

    void Start()
    {
        _fxManager = gameObject.GetComponent<PlayerFXManager>();

        _direction = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
    }

    public void LateUpdate()
    {
        // A zero direction with infinite distance makes the cast a static overlap test at the
        // current position rather than a sweep.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 0.4f, Vector2.zero, Mathf.Infinity, _layerMask);

        List<TriggerPlayer> inCollisionTemp = new List<TriggerPlayer>();
        List<FragileWall> destructiblesTemp = new List<FragileWall>();

        foreach (RaycastHit2D hit in hits)
        {
            if (hit.collider.gameObject.TryGetComponent<FragileWall>(out FragileWall thisDest))
            {
                destructiblesTemp.Add(thisDest);
                // Only a wall not touched last frame takes damage; staying against it does nothing
                // until contact breaks and is made again.
                if (!_destructibles.Contains(thisDest))
                {
                    // The check at 2 is made before the check at 1. A wall at 2 goes to 1 here,
                    // and Cooldown makes it invulnerable at once, so the 1 branch that follows
                    // does not take its last life in the same frame.
                    if (thisDest._life == 2 && thisDest._vunerability == true)
                    {
                        StartCoroutine(thisDest.Cooldown());
                        _player[0].transform.BumpSqueezed(0.5f, 0.5f, 0.15f, 0f, EaseFunc.Quard, EaseType.Cloche);
                        // Camera 0 at frequency 1 and amplitude 4 for 0.2 s; CameraShake takes
                        // frequency before amplitude.
                        _screenShake.CameraShake(0, 1f,4,0.2f);
                        thisDest._particles[0].Play();
                        thisDest.SetLife(1);

                        _fragileWallAudio.Play();

                        thisDest.GetComponent<SpriteRenderer>().material.SetFloat("_FractureScale", 0.5f);
                    }
                    if (thisDest._life == 1 && thisDest._vunerability == true)
                    {
                        _player[0].transform.BumpSqueezed(0.5f, 0.5f, 0.15f, 0f, EaseFunc.Quard, EaseType.Cloche);
                        _screenShake.CameraShake(0, 1f, 4, 0.2f);
                        thisDest.SetLife(0);
                        thisDest._particles[1].Play();

                        _fragileWallAudio.Play();

                        thisDest.GetComponent<SpriteRenderer>().material.SetFloat("_FractureScale", 0f);
                    }
                }
            }
            if (hit.collider.gameObject.TryGetComponent<TriggerPlayer>(out var collision))
            {

                inCollisionTemp.Add(collision);
                if (!_inCollision.Contains(collision))
                {
                    collision.OnEnter(this);
                }
            }
        }

        // Walks last frame's list: an object missing now gets OnExit, and one still present gets
        // WhileIn. An object first touched this frame is not in this list, so it gets only
        // OnEnter.
        foreach (TriggerPlayer collision in _inCollision)
        {
            if (!inCollisionTemp.Contains(collision))
            {
                collision.OnExit(this);
            }
            else
            {
                collision.WhileIn(this);
            }
        }
        // Replacing both lists makes this frame's hits the baseline for the next comparison.
        _inCollision = inCollisionTemp;
        _destructibles = destructiblesTemp;
    }
}

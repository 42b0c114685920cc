/*
 * Invokes _onCollision when the player enters the trigger, and also when a particle hits this
 * object.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeathZone : TriggerPlayer
{
    public UnityEvent _onCollision;

    public override void OnEnter(PlayerCollisionController player)
    {
        base.OnEnter(player);
        _onCollision.Invoke();
    }

    void OnParticleCollision(GameObject other)
    {
        // Only particle collisions from objects on layer 7 count.
        if(other.gameObject.layer == 7)
        {
            _onCollision.Invoke();
        }
    }
}

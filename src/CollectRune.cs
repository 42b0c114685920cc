/*
 * Player trigger that invokes its _onCollision event each time the player enters.
 */
using UnityEngine;
using UnityEngine.Events;

public class CollectRune : TriggerPlayer
{

    public UnityEvent _onCollision;

    public override void OnEnter(PlayerCollisionController player)
    {
        base.OnEnter(player);
        _onCollision.Invoke();
    }

}

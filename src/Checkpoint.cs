/*
 * Trigger that invokes _onCollision when the player enters. ChangeSpawnPosition moves the
 * checkpoint object onto the position of the spawnPosition object.
 */
using UnityEngine;
using UnityEngine.Events;

public class Checkpoint : TriggerPlayer
{
    public UnityEvent _onCollision;
    public GameObject checkpoint;
    public GameObject spawnPosition;
    public override void OnEnter(PlayerCollisionController player)
    {
        base.OnEnter(player);
        _onCollision.Invoke();
    }

    public void ChangeSpawnPosition()
    {
        checkpoint.transform.position = spawnPosition.transform.position;
    }
}

/*
 * Base for overlap reactions driven by PlayerCollisionController; the default OnEnter and OnExit
 * only track contact in isIn.
 */
using UnityEngine;

public class TriggerPlayer : MonoBehaviour
{
    protected bool isIn = false;

    public virtual void OnEnter(PlayerCollisionController player)
    {
        isIn = true;
    }

    public virtual void OnExit(PlayerCollisionController player)
    {
        isIn = false;
    }
    
    public virtual void WhileIn(PlayerCollisionController player)
    {
        
    }
}

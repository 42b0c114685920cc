/*
 * Mirrors this component's enabled state into the named animator bool, which is isOn by default.
 */
using UnityEngine;

public class OnOffAnimator : MonoBehaviour
{
    public Animator animator;
    public string value = "isOn";

    private void OnEnable()
    {
        animator.SetBool(value, true);
    }

    private void OnDisable()
    {
        animator.SetBool(value, false);
    }
}

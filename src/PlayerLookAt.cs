/*
 * Turns the object each frame toward the joystick's horizontal and vertical axes, used as a world
 * position at z 0.
 */
using UnityEngine;

public class PlayerLookAt : MonoBehaviour
{
    public Joystick joystick;
    protected void Awake()
    {

    }

    protected void Start()
    {

    }

    // Update is called once per frame
    protected void Update()
    {
        Vector3 target = new Vector3(joystick.Horizontal, joystick.Vertical, 0);

        transform.LookAt(target);
    }

    protected void LateUpdate()
    {

    }
}

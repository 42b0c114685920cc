/*
 * While isRotating is set, orbits this object around the player about the z axis. Each frame picks
 * a new random speed of 20 to 49 degrees per second.
 */
using UnityEngine;

public class RuneRandomRotation : MonoBehaviour
{
    public bool isRotating;
    public GameObject player;
    int speed;

    void Update()
    {
        if(isRotating)
        {
            RandomRotation();
        }
    }

    public void RandomRotation()
    {
        speed = Random.Range(20,50);

        transform.RotateAround(player.transform.position, Vector3.forward, speed * Time.deltaTime);
    }
}

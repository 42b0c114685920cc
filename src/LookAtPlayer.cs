/*
 * Each frame, turns this object toward the player's position with z flattened to 0, but only while
 * the 3D distance, z included, is at most 30 units.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public GameObject _player;
    // Update is called once per frame
    void Update()
    {
        InRange();
    }


    void InRange()
    {
        if(Vector3.Distance(gameObject.transform.position, _player.transform.position) <= 30)
        {
            gameObject.transform.LookAt(new Vector3(_player.transform.position.x, _player.transform.position.y, 0));
        }
    }
}

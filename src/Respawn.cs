/*
 * Moves this object to the current respawn point's position, once at start and on each
 * RespawnPlayer call.
 */
using UnityEngine;
using SylaLio;

public class Respawn : MonoBehaviour
{
    public GameObject _acutalRespawnPoint;
    void Start()
    {
        RespawnPlayer();
    }

    public void RespawnPlayer()
    {
        gameObject.transform.position = _acutalRespawnPoint.transform.position;
    }
}

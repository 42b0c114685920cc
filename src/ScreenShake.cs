/*
 * Shakes one Cinemachine camera through its Perlin noise gains, and silences the listed cameras
 * when a timer runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class ScreenShake : MonoBehaviour
{
    [Header("ScreenShake")]
    public List<CinemachineVirtualCamera> _cam;

    public float _shakeTimer;

    int cameraIndex;

    void Update()
    {
        if (_shakeTimer > 0)
        {
            _shakeTimer -= Time.deltaTime;

            if (_shakeTimer <= 0)
            {
                // On expiry every camera in the list is zeroed, whichever index was shaken.
                for (int i = 0; i < _cam.Count; i++)
                {
                    CinemachineBasicMultiChannelPerlin cinemachinePerlin = _cam[i].GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();

                    cinemachinePerlin.m_AmplitudeGain = 0;
                    cinemachinePerlin.m_FrequencyGain = 0;
                }
            }
        }
    }

    public void SetCameraIndex(int index)
    {
        cameraIndex = index;
    }

    public int GetCameraIndex()
    {
        return cameraIndex;
    }

    public void CameraShake(int cameraIndex, float frequency, float amplitude, float time)
    {
        SetCameraIndex(cameraIndex);

        CinemachineBasicMultiChannelPerlin cinemachinePerlin = _cam[cameraIndex].GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();

        cinemachinePerlin.m_AmplitudeGain = amplitude;
        cinemachinePerlin.m_FrequencyGain = frequency;
        // A new shake replaces the remaining time rather than adding to it; the shaken camera's
        // gains stay until the timer reaches zero.
        _shakeTimer = time;
    }

}

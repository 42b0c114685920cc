/*
 * Each frame, sets the screen resolution from the device orientation and moves virtual camera 1 in
 * or out depending on whether the joystick object is active, shaking the camera while it is. Also
 * offers methods to pause or resume time and to quit.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using SylaLio;

public class GameManager : MonoBehaviour
{
    public GameObject _joystick;

    public List<CinemachineVirtualCamera> _virtualCams;

    public ScreenShake _screenShake;

    int _width;
    int _height;
    void Update()
    {
        AdaptativeScreenResolution();
        CameraController();
    }

    public void AdaptativeScreenResolution()
    {

        // Other orientations, such as face up or upside-down portrait, match neither branch, so
        // the resolution stays as it was.
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
            Debug.Log("Paysage");

            SetLandscapeRes(1920, 1080);
        }

        if (Input.deviceOrientation == DeviceOrientation.Portrait)
        {
            Debug.Log("Portrait");

            // Only the portrait branch locks Screen.orientation.
            Screen.orientation = ScreenOrientation.Portrait;
            SetPortraitRes(1080, 1920);
        }
    }


    public void SetPortraitRes(int width, int height)
    {
        _width = width;
        _height = height;
        Screen.SetResolution(_width, _height, false);

    }

    public void SetLandscapeRes(int width, int height)
    {
        _width = width;
        _height = height;
        Screen.SetResolution(_width, _height, false);
    }
    public void CameraController()
    {
        if (_joystick.activeSelf)
        {
            // Priority 11 or 9 places this camera above or below any camera left at Cinemachine's
            // default priority of 10.
            _virtualCams[1].m_Priority = 11;
            _screenShake.CameraShake(1, 1, 0.5f, Time.deltaTime);
        }
        else
        {
            _virtualCams[1].m_Priority = 9;
        }
    }
    public void StopTime()
    {
        // A time scale of 0 halts scaled time, which includes WaitForSeconds and deltaTime-based
        // motion; unscaled time keeps running.
        Time.timeScale = 0;
    }

    public void ActiveTime()
    {
        Time.timeScale = 1;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}

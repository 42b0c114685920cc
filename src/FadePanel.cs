/*
 * Opens or closes an in-game menu overlay. Toggle switches the audio animator, reflection, player
 * line, joystick and the first menu object, then tweens the material's _fade between -10 and 10
 * over transitionTime.
 */
using SylaLio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FadePanel : MonoBehaviour
{
    public Image image;
    public Material mat;
    public float value = -10;
    public Reflect _reflect;
    public LineRenderer _playerLineRenderer;
    public GameObject _joystick;
    public float transitionTime = 1;
    public Animator _audioAnimator;
    public GameObject[] menuObjects;
    public GameObject setActiveObj;

    void Start()
    {
        // Start writes to the image's material, while Toggle writes to mat.
        image.material.SetFloat("_fade", value);
    }

    [Button("ON", true)]
    [Button("OFF", false)]
    public void Toggle(bool isOn)
    {
        Debug.Log("Toggle");
        // setActiveObj is shown before the fade-in starts, but it is only hidden in the completion
        // callback once the fade-out has finished.
        if (setActiveObj && isOn)
        {
            setActiveObj.SetActive(isOn);
        }
        if (isOn)
        {
            _audioAnimator.SetBool("isOn", true);
            _reflect.enabled = false;
            _playerLineRenderer.enabled = false;
            _joystick.SetActive(false);
            menuObjects[0].SetActive(true);
        }
        else
        {
            _audioAnimator.SetBool("isOn", false);
            _reflect.enabled = true;
            _playerLineRenderer.enabled = true;
            _joystick.SetActive(true);
            menuObjects[0].SetActive(false);
        }

        Tween.DoTween(delegate (float time) {

            // Tween time runs from 0 to 1 and is remapped to -10..10, so opening goes from -10 up
            // to 10 and closing the reverse. At time 0.25 while closing, 1 - 0.25 = 0.75 maps to
            // 5.
            mat.SetFloat("_fade", (isOn ? time : 1 - time).Remap(0, 1, -10, 10));

        }, transitionTime,delegate () {
            if(setActiveObj && !isOn)
            {
                setActiveObj.SetActive(isOn);
            }
        });
    }
}

/*
 * Drives the main menu panel's fade. An animator moves _fadeValue, and Update pushes that value
 * into the material's _fade property, derives the static isInMenu flag and switches the
 * enableWithMenu objects to match. FadeController flips this animator's Fade bool and mirrors it
 * into the camera animator's isOn.
 */
using UnityEngine;

public class FadeMainMenuPanel : MonoBehaviour
{
    public static bool isInMenu;
    public Material _panelMaterial;
    public Animator _animator;
    public Animator cameraAnimator;
    [Range(-10f, 10f)]
    public float _fadeValue;
    public GameObject[] enableWithMenu;

    private void Awake()
    {
        // Reset in Awake because static fields keep their value across scene loads.
        isInMenu = false;
    }

    // Update is called once per frame
    void Update()
    {
        _panelMaterial.SetFloat("_fade", _fadeValue);
        // Exactly -10, the bottom of the range, counts as menu closed; any higher value counts as
        // open.
        isInMenu = _fadeValue > -10f;
        ToggleObject(isInMenu);
    }
    public void FadeController()
    {
        if (_animator.GetBool("Fade"))
        {
            _animator.SetBool("Fade", false);
            if(cameraAnimator != null)
                cameraAnimator.SetBool("isOn", false);
        }
        else
        {
            _animator.SetBool("Fade", true);
            if(cameraAnimator != null)
                cameraAnimator.SetBool("isOn", true);
        }
            
    }

    public void ToggleObject(bool b)
    {
        foreach(GameObject setObj in enableWithMenu)
        {
            setObj.SetActive(b);
        }
    }

}

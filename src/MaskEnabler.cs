/*
 * Sets the material's _FaceDilate from -1 plus shade. In edit mode Update writes that value every
 * frame. In play mode a five-second tween eases toward it each time the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ExecuteInEditMode makes OnEnable and Update run in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class MaskEnabler : MonoBehaviour
{
    public Mask mask;
    public float shade;
    public Material m;

    private void OnEnable()
    {
        if (Application.isPlaying)
        {
            SylaLio.Debog.Log("animating", LogType.Log);
            SylaLio.Tween.DoTween(delegate (float x) { m.SetFloat("_FaceDilate", -1 + shade * x.EaseBrush(0.1f, EaseType.InOut, EaseFunc.Quart)); }, 5);
        }
    }

    private void Update()
    {
        if (!Application.isPlaying)
        {
            m.SetFloat("_FaceDilate", -1 + shade);
        }
    }
}

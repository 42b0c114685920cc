// Stand-ins for the packages the scripts use that no registry serves: Unity UI, TextMeshPro,
// Cinemachine and the Joystick Pack. Members marked host side are what Unity's event system or
// the player's device would do.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        bool pointerInside;

        // Host side: the pointer enters or leaves the control.
        public void OnPointerEnter() => pointerInside = true;
        public void OnPointerExit() => pointerInside = false;

        protected bool IsHighlighted() => pointerInside;
    }

    public class Image : Behaviour
    {
        public Material material { get; } = new Material();
    }

    public class Mask : Behaviour { }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int m_Priority = 10;
        public int Priority { get => m_Priority; set => m_Priority = value; }

        // The component sits on the camera's own object.
        public T GetCinemachineComponent<T>() => GetComponent<T>();
    }

    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain, m_FrequencyGain;
    }
}

public class Joystick : MonoBehaviour
{
    // Host side: the stick's position, -1..1 on each axis.
    public float Horizontal { get; set; }
    public float Vertical { get; set; }
}

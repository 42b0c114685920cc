using UnityEngine;

/// <summary>
/// Keeps the world width seen at startup constant as the aspect ratio changes, by recomputing
/// orthographicSize.
/// </summary>
public class AdaptativeResolution : MonoBehaviour
{
    public float defaultWidth;
    public float defaultHeight;
    public Vector3 CameraPosition;
    public int centerPosition;

    private void Start()
    {
        CameraPosition = Camera.main.transform.position;
        defaultHeight = Camera.main.orthographicSize;
        defaultWidth = Camera.main.orthographicSize * Camera.main.aspect;
    }

    private void Update()
    {
        // Width is preserved: with width 10 and aspect 0.5 the size becomes 20.
        Camera.main.orthographicSize = defaultWidth / Camera.main.aspect;
        // centerPosition scales a vertical offset equal to the difference between the startup
        // half-height and the current one: 1 keeps the top edge in place, -1 the bottom, 0 the
        // centre.
        Camera.main.transform.position = new Vector3(CameraPosition.x, CameraPosition.y + centerPosition * (defaultHeight - Camera.main.orthographicSize), CameraPosition.z);
    }
}

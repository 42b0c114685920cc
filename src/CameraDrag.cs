/*
 * Lets the player drag the camera horizontally with the mouse while the main menu panel is not
 * faded in, and picks a level by clicking an object on the UI layer. A drag only sets a target x,
 * clamped to 0..30. Every frame the transform eases toward that target with SmoothDamp, so the
 * movement continues after release. SelectLevel runs first each frame and does nothing while
 * FadeMainMenuPanel.isInMenu is true.
 */
using System;
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    bool _isDragging;
    Vector3 _lastPosition, _clickedPosition;
    public float dragSpeed;
    [Range(0f, 1f)]
    public float reactivity;
    float velocity;
    public AudioSource _dragoAudio;
    public FadeMainMenuPanel _fadeMainMenuPanel;
    Vector3 pos;

    // Update is called once per frame
    void Update()
    {
        SelectLevel();
        // The animator's Fade bool is toggled by FadeMainMenuPanel.FadeController and blocks drag
        // input while true; the easing line at the end still runs.
        if (!_fadeMainMenuPanel._animator.GetBool("Fade"))
        {
            if (Input.GetMouseButtonDown(0))
            {
                _isDragging = true;
                _lastPosition = pos = transform.position;
                // Only the x coordinate is used, as a viewport fraction from 0 at the left edge of
                // the screen to 1 at the right.
                _clickedPosition = Camera.main.ScreenToViewportPoint(new Vector3(Input.mousePosition.x, 0, 0));
            }
            if (Input.GetMouseButton(0))
            {
                Vector3 fixedMousePos = Camera.main.ScreenToViewportPoint(new Vector3(Input.mousePosition.x, 0, 0));
                Vector3 dragPos = fixedMousePos - _clickedPosition;
                //Si on est pas en train de jouer alors on joue
                if (!_dragoAudio.isPlaying)
                {
                    _dragoAudio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                    _dragoAudio.Play();
                }
                // Dragging right lowers the target. With dragSpeed 20, moving the mouse a quarter
                // of the screen to the right puts the target 5 units left of where the drag began.
                pos = _lastPosition - dragPos * dragSpeed;
                //Constrain the pos inside the boundaries
                if (pos.x < 0)
                {
                    pos.x = 0;
                }
                if (pos.x > 30)
                {
                    pos.x = 30;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                _isDragging = false;
            }
        }
                 // pos is zero until the first drag, so the camera eases toward x 0; y and z are
                 // always set to 0.
                 transform.position = new Vector3(Mathf.SmoothDamp(transform.position.x, pos.x, ref velocity, reactivity), 0, 0); //Et ici on la règle avec un SmoothDamp
    }

    public void SelectLevel()
    {
        if (FadeMainMenuPanel.isInMenu)
            return;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            if (Physics.Raycast(ray, out var hitInfo))
            {

                // Layer 5 is Unity's built-in UI layer, and the hit object is expected to carry a
                // SceneRepository.
                if(hitInfo.collider.gameObject.layer == 5)
                {
                    hitInfo.collider.gameObject.GetComponent<SceneRepository>().loadScene();
                }
                
            }
        }
    }
}

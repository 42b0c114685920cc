/*
 * Starts the next level from a menu button: bumps the button, triggers the transition, plays
 * sounds and fades the music, then loads a scene after transitionTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SylaLio;
using UnityEngine.SceneManagement;

public class SceneRepository : MonoBehaviour
{
    public Animator _transitionAnimator;
    public float transitionTime;

    public AudioSource _selectAudio;
    public AudioSource _launchAudio;

    public MusicController musicController;
    public void loadScene()
    {
        StartCoroutine(LoadLevel());
    }

    IEnumerator LoadLevel()
    {
        transform.Bump(new Vector3(1.3f, 1.3f, 0f), 0.15f, 0.0f, EaseType.Cloche, EaseFunc.Quard);

        _transitionAnimator.SetTrigger("_switch");

        _selectAudio.Play();
        _launchAudio.Play();

        // State 2 is MusicController's fade-out.
        musicController.fadeState = 2;

        yield return new WaitForSeconds(transitionTime);

        // The scene index is this object's sibling index plus one, so button order under the
        // parent decides which build scene each button loads.
        SceneManager.LoadScene(transform.GetSiblingIndex()+1);
    }
}

/*
 * Plays the reverse transition when the object wakes. LoadMenu plays the forward transition, waits
 * transitionTime, then loads build index 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{
    public Animator _transitionAnimator;
    public float transitionTime;


    private void Awake()
    {
        loadScene();
    }

    public void loadScene()
    {
        // Called from Awake, so the reverse transition is triggered as soon as the scene starts.
        _transitionAnimator.SetTrigger("_switchReverse");
    }

    public void LoadMenu()
    {
        StartCoroutine(LoadLevel());

    }

    IEnumerator LoadLevel()
    {
        _transitionAnimator.SetTrigger("_switch");

        yield return new WaitForSeconds(transitionTime);

        SceneManager.LoadScene(0); //L'id 0 représente le main menu

    }

}

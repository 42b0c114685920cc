/*
 * Plays a scene transition and then switches scene: loadScene goes back to the scene named
 * MainMenu, and RealoadScene restarts the active scene after showing a death title. Both public
 * methods only start coroutines, so each scene change happens after its timed waits, not during
 * the call.
 */
using System.Collections;
using SylaLio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackMenu : MonoBehaviour
{
    public Animator _transitionAnimator;
    public float transitionTime;
    public AudioSource _selectAudio;
    public AudioSource _launchAudio;
    public GameObject DeathTitle;

    public void loadScene()
    {
        StartCoroutine(LoadLevel());
    }

    public void RealoadScene()
    {
        StartCoroutine(RealoadLevel());
    }

    IEnumerator LoadLevel()
    {
        // Bump is a transform extension from SylaLio; the argument gives 1.3 for x and y.
        gameObject.transform.Bump(new Vector3(1.3f, 1.3f, 0));
        _transitionAnimator.SetTrigger("_switch");
        _selectAudio.Play();
        _launchAudio.Play();
        yield return new WaitForSeconds(transitionTime);
        SceneManager.LoadScene("MainMenu");
    }

    IEnumerator RealoadLevel()
    {
        // The 1.5 second delay comes before any feedback, and the death title then stays up for 4
        // seconds before the reload.
        yield return new WaitForSeconds(1.5f);
        gameObject.transform.Bump(new Vector3(1.3f, 1.3f, 0));
        _transitionAnimator.SetTrigger("_switch");
        _selectAudio.Play();
        _launchAudio.Play();
        DeathTitle.SetActive(true);
        yield return new WaitForSeconds(4f);
        // Reloading by build index restarts whichever scene is currently active.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}

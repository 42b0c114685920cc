using UnityEngine;

public class MusicController : MonoBehaviour
{
    public int fadeState;
    public AudioSource music;

    float velocity;
    // Start est appelé une unique fois avant l'appel d'Update après l'initialisation de l'instance MonoBehaviour
    void Start()
    {
        fadeState = 0;
        music.volume = 0;
    }

    // Update est appelé une fois par frame
    void Update()
    {
        // A new coroutine starts on every frame of states 0 and 2, and each one increments
        // fadeState, so the state steps past 1 and 3 quickly after the first 2 s.
        if (fadeState == 0)
        {
            music.volume = Mathf.SmoothDamp(music.volume, 1, ref velocity, 1f);
            StartCoroutine(WaitForIncr(2));
            

        }   
        if (fadeState == 2)
        {
            // Shares velocity with the fade-in, so the fade-out starts with its leftover velocity.
            music.volume = Mathf.SmoothDamp(music.volume, 0, ref velocity, 1f);

            StartCoroutine(WaitForIncr(2));

        }

    }
    System.Collections.IEnumerator WaitForIncr(int value)
    {
        yield return new WaitForSeconds(value);
        fadeState++;
    }
}

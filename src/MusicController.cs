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
        // States 0 and 2 each start one wait, which moves on to the next state unless the state
        // was changed meanwhile.
        if (fadeState == 0)
        {
            music.volume = Mathf.SmoothDamp(music.volume, 1, ref velocity, 1f);
            if (waitingState != fadeState) StartCoroutine(WaitForIncr(2));
            

        }   
        if (fadeState == 2)
        {
            // Shares velocity with the fade-in, so the fade-out starts with its leftover velocity.
            music.volume = Mathf.SmoothDamp(music.volume, 0, ref velocity, 1f);

            if (waitingState != fadeState) StartCoroutine(WaitForIncr(2));

        }

    }
    int waitingState = -1;
    System.Collections.IEnumerator WaitForIncr(int seconds)
    {
        int state = waitingState = fadeState;
        yield return new WaitForSeconds(seconds);
        if (fadeState == state) fadeState++;
    }
}

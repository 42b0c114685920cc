/*
 * Unless the serialized flag is already true, waits one second after Start and then sets the title
 * animator's gameAsBeenLaunched bool. The animator is found on the object tagged Title in Awake,
 * so that object must exist when this one wakes.
 */
using System.Collections;
using UnityEngine;

public class FirstScreenController : MonoBehaviour
{

    public bool gameAsBeenLaunched;
    public Animator titleAnimator;

    void Awake()
    {
        titleAnimator = GameObject.FindGameObjectWithTag("Title").GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!gameAsBeenLaunched)
        {
            StartCoroutine(FirstLaunched());
        }
    }

    private IEnumerator FirstLaunched()
    {
        yield return new WaitForSeconds(1);
        gameAsBeenLaunched = true;
        titleAnimator.SetBool("gameAsBeenLaunched", gameAsBeenLaunched);
    }

}

using UnityEngine;

public class EndMessage : MonoBehaviour
{
    public GameObject collectiblesController;
    public bool gameIsFinish;
    public Animator endMessageAnimator;
    // Start is called before the first frame update
    void Start()
    {
        // Looks up the counter by object name; the ending plays once on the first frame if that
        // count is above 0.
        collectiblesController = GameObject.Find("CollectblesCount3");
        if (collectiblesController != null)
        {
            if (collectiblesController.GetComponent<CollectibleCount>().count > 0)
            {
                gameIsFinish = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameIsFinish)
        {
            gameIsFinish = false;
            endMessageAnimator.Play("EndMessageAnimation");
        }
    }
}

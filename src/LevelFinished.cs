/*
 * Flag that SetLevelState sets to true; MenuCollectibleCount reads it to unlock a level portal.
 */
using UnityEngine;

public class LevelFinished : MonoBehaviour
{
    public bool levelIsFinished;

    public void SetLevelState()
    {
        levelIsFinished = true;
    }
}

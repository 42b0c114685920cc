using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame, lists the level counters that have survived into the menu, in level order, found by
/// their tags; MenuCollectibleCount reads them by level index.
/// </summary>
public class CollectiblesController : MonoBehaviour
{
    public string[] levelTags;
    public List<GameObject> sceneCollectible;

    void Update()
    {
        sceneCollectible.Clear();
        foreach (string levelTag in levelTags)
        {
            CollectibleCount levelCount = CollectibleCount.FindWithTag(levelTag);
            if (levelCount != null)
                sceneCollectible.Add(levelCount.gameObject);
        }
    }
}

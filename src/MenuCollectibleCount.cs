/*
 * Shows the collectible count stored for one level and unlocks that level's portal once the level
 * is finished. levelIndex selects the entry in collectiblesController.sceneCollectible, and that
 * entry must carry both a CollectibleCount and a LevelFinished.
 */
using UnityEngine;
using TMPro;

public class MenuCollectibleCount : MonoBehaviour
{
    public TMP_Text textMesh;
    public int count;
    public string text;
    public int levelIndex;
    public CollectiblesController collectiblesController;
    public SpriteRenderer portalSprite;
    public Collider portalCollider;

    void Update()
    {
        if(collectiblesController.sceneCollectible.Count != 0)
        {
            if (collectiblesController.sceneCollectible.Count > 0)
            {
                textMesh.text = collectiblesController.sceneCollectible[levelIndex].GetComponent<CollectibleCount>().count.ToString() + text;
            }

            if(collectiblesController.sceneCollectible[levelIndex].GetComponent<LevelFinished>().levelIsFinished == true)
            {
                // Sets a fully opaque white tint together with enabling the collider; nothing in
                // this class locks the portal again.
                portalSprite.color = new Vector4(1, 1, 1, 1);
                portalCollider.enabled = true;
            }
        }
    }
}

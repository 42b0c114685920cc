/*
 * Marks this object to survive scene loads, after destroying element 0 of the tag search when more
 * than one object shares its tag.
 */
using UnityEngine;

public class DontDestroyCollectibles : MonoBehaviour
{
    public string objectTag;

    void Awake()
    {
        objectTag = gameObject.tag;
        GameObject[] objs = GameObject.FindGameObjectsWithTag(objectTag);

        if (objs.Length > 1)
        {
            // When there are two matches, which object is removed depends on the order
            // FindGameObjectsWithTag returns them in.
            Destroy(objs[0]);
        }
        DontDestroyOnLoad(gameObject);
    }

    
}

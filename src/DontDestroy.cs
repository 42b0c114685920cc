/*
 * Keeps this object alive across scene loads. When more than one object shares its tag, it
 * destroys element 1 of the tag search.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public string objectTag;

    void Awake()
    {
        objectTag = gameObject.tag;
        GameObject[] objs = GameObject.FindGameObjectsWithTag(objectTag);

        if (objs.Length > 1)
        {
            Destroy(objs[1]);
        }
        DontDestroyOnLoad(gameObject);
    }
}

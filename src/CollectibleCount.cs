using System.Collections.Generic;
using TMPro;
using UnityEngine;
              

/// <summary>
/// A counter label; enabled instances sit in a static set so that FindWithTag can find them by tag.
/// </summary>
public class CollectibleCount : MonoBehaviour
{
    public TMP_Text textMesh;
    public int count;
    public string text;

    public static HashSet<CollectibleCount> collectibleCount = new HashSet<CollectibleCount>();

    private void OnEnable()
    {
        collectibleCount.Add(this);
    }

    private void OnDisable()
    {
        collectibleCount.Remove(this);
    }
    private void Awake()
    {
        
    }

    /// <summary>
    /// Returns the first enabled counter with this tag, or null; HashSet order is unspecified if
    /// several share a tag.
    /// </summary>
    public static CollectibleCount FindWithTag(string tagName)
    {
        foreach (CollectibleCount item in collectibleCount)
        {
            if (item.gameObject.tag == tagName)
                return item;
        }
        return null;
    }

    private void Start()
    {
        textMesh.text = count.ToString()+text;
    }

    /// <summary>
    /// Adds value rather than replacing it, so a negative value decreases the count.
    /// </summary>
    public void SetCount(int value)
    {
        count += value;
        textMesh.text = count.ToString() + text;
    }


}

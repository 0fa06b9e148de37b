using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The artifact list: row 0 is the draw button (id -1) and row i shows owned artifact i - 1. Rows
/// are cloned from itemPrefab under content as the list grows.
/// </summary>
public class ItemControllerLimited : MonoBehaviour
{
    public ArtifactItem itemPrefab;
    public Transform content;
    List<ArtifactItem> lstItem = new List<ArtifactItem>();
    int maxItem;

    /// <summary>Rows created while the list was hidden have not registered for UPDATE_ARTIFACT yet: show their current values.</summary>
    void OnEnable()
    {
        SetMaxItem(maxItem);
    }

    public void SetMaxItem(int max)
    {
        maxItem = max;
        while (lstItem.Count < maxItem)
        {
            lstItem.Add(Instantiate(itemPrefab, content));
            lstItem[lstItem.Count - 1].name = itemPrefab.name + (lstItem.Count - 1);
        }
        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].UpdateItem(ArtifactManager.staticScripts.GetArtifact(i - 1), i - 1, i < maxItem);
        }
    }

    public void AddItem()
    {
        SetMaxItem(maxItem + 1);
    }
}

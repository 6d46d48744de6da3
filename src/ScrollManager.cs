using UnityEngine;

/// <summary>
/// Opens the chapter scroll and has every chapter button under it show its chapter's state again.
/// </summary>
public class ScrollManager : MonoBehaviour
{
    public void OpenScroll(string name)
    {
        Debug.Log("OpenScroll " + name);
        gameObject.SetActive(true);
        RefreshItems(transform);
    }

    // Walks the children at any depth.
    private void RefreshItems(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            ScrolItemChapter item = child.GetComponent<ScrolItemChapter>();
            if (item != null)
                item.OnStatusChange();
            RefreshItems(child);
        }
    }
}

/*
 * Lays out entries in a single horizontal row under contentPanel and keeps hidden entries for
 * reuse. Create and Add place each entry at the current content width and then widen the content.
 * ClearContents hides every child and moves it into cachedContents for Create to reuse; ClearCache
 * destroys the children instead. Both reset the width, so the next entry starts at x 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollableContentPanel : MonoBehaviour
{

    public GameObject contentPrefab;
    public GameObject contentPanel;

    private int count;
    /// <summary>
    /// Gap added after each entry's width.
    /// </summary>
    private int padding = 10;
    public List<GameObject> cachedContents;

    public ScrollableContentPanel()
    {
        cachedContents = new List<GameObject>();
    }

    //spawn from script
    public void Add(GameObject newContent)
    {
        newContent.transform.SetParent(contentPanel.transform);
        newContent.transform.localScale = Vector3.one;
        newContent.GetComponent<RectTransform>().localPosition = Vector3.right * contentPanel.GetComponent<RectTransform>().sizeDelta.x;
        // Widens the content by the prefab's width, not newContent's own. Building the value from
        // Vector3.right sets the height to 0.
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector3.right * (contentPanel.GetComponent<RectTransform>().sizeDelta.x + contentPrefab.GetComponent<RectTransform>().sizeDelta.x + padding);
    }

    //creates new from cacheOrPool
    public GameObject Create()
    {
        GameObject instance = null;
        // Reuses the first cached entry if there is one; a new instance is made only when the
        // cache is empty.
        if (cachedContents.Count > 0)
        {
            instance = cachedContents[0];
            cachedContents.Remove(instance);
        }
        else
        {
            instance = GameObject.Instantiate<GameObject>(contentPrefab);
        }

        if (!instance.activeSelf)
        {
            instance.SetActive(true);
        }
        instance.transform.SetParent(contentPanel.transform);
        instance.transform.localScale = Vector3.one;
        // With entries 200 wide: the first goes at x 0 and the width becomes 210; the second goes
        // at x 210 and the width becomes 420.
        instance.GetComponent<RectTransform>().localPosition = Vector3.right * contentPanel.GetComponent<RectTransform>().sizeDelta.x;
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector3.right * (contentPanel.GetComponent<RectTransform>().sizeDelta.x + instance.GetComponent<RectTransform>().sizeDelta.x + padding);

        return instance;

    }

    public void ClearCache()
    {
        for (int i = contentPanel.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = contentPanel.transform.GetChild(i).gameObject;
            // A prefab kept as a child of the content is only cleared, not destroyed.
            if (child != contentPrefab)
            {
                Destroy(child);
            }
            else
            {
                child.GetComponent<ScrollableContentInfo>().Clear();
            }
        }

        // The cached entries were children and were destroyed above, so the list is emptied too.
        cachedContents.Clear();
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }

    //clear all gameObjects
    public void ClearContents()
    {
        cachedContents.Clear();

        for (int i = contentPanel.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = contentPanel.transform.GetChild(i).gameObject;
            // A prefab sitting in the content is hidden and cleared but not cached, so Create
            // never hands it out.
            if (child != contentPrefab)
            {
                cachedContents.Add(child);
            }
            child.GetComponent<ScrollableContentInfo>().Clear();
            child.SetActive(false);
        }
        // Stops the ScrollRect's remaining scroll motion so the emptied row doesn't keep moving.
        this.gameObject.GetComponent<ScrollRect>().StopMovement();
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }

    public void ResetPosition()
    {
        contentPanel.transform.localPosition = Vector3.zero;
    }

}

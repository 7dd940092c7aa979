using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team list of a carousel: each child of content is one team's item, named after its Teams
/// value and carrying a CanvasGroup. The active children, in sibling order, are the carousel's
/// pages.
/// </summary>
public class QUAVITIATeamRosterController : MonoBehaviour
{
    public Transform content;
    List<Transform> order;

    protected List<Transform> VisibleItems()
    {
        List<Transform> items = new List<Transform>();
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            if (item.gameObject.activeSelf)
                items.Add(item);
        }
        return items;
    }

    /// <summary>
    /// The team on the page the scroll snap shows.
    /// </summary>
    public BasketballTeam GetCurrentTeamSelected(string callerTag)
    {
        List<Transform> items = VisibleItems();
        int index = Mathf.Clamp(GetComponent<UIScrollSnap>().CurrentScreen() - 1, 0, items.Count - 1);
        return TeamConfig.instance.GetTeam((Teams)Enum.Parse(typeof(Teams), items[index].name));
    }

    /// <summary>
    /// Rotates the shown teams so the given one is in the middle, with neighbours on both sides;
    /// ArrangeTeamOrder then applies the order.
    /// </summary>
    public void CenterTeamInList(Teams team)
    {
        List<Transform> items = VisibleItems();
        int count = items.Count;
        int shift = items.FindIndex(item => item.name == team.ToString()) - count / 2;
        order = new List<Transform>();
        for (int i = 0; i < count; i++)
            order.Add(items[((i + shift) % count + count) % count]);
    }

    public void ArrangeTeamOrder()
    {
        for (int i = 0; i < order.Count; i++)
            order[i].SetAsLastSibling();
    }

    /// <summary>
    /// The team's page number, from 1 as the scroll snap counts; 0 when it is not shown.
    /// </summary>
    public int GetIndexByTeam(Teams team)
    {
        return VisibleItems().FindIndex(item => item.name == team.ToString()) + 1;
    }

    /// <summary>
    /// In a campaign only the given team stays visible (unless dragging); otherwise every team
    /// is fully visible.
    /// </summary>
    public void ChangeAlpha(Teams team, bool isDragging, bool isCampaign = false)
    {
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            bool isHidden = isCampaign && !isDragging && item.name != team.ToString();
            item.GetComponent<CanvasGroup>().alpha = isHidden ? 0f : 1f;
        }
    }

    public void ShowAllRosterItem()
    {
        for (int i = 0; i < content.childCount; i++)
            content.GetChild(i).gameObject.SetActive(true);
    }

    public void HideRosterItem(string teamIdToString)
    {
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            if (item.name == teamIdToString)
                item.gameObject.SetActive(false);
        }
    }
}

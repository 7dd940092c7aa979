/*
 * Shows a team's roster as a horizontal row of selectable avatars, reusing avatar objects already
 * under the container and instantiating the prefab for any extra players, then widening the
 * container to fit them all. Each avatar's onSelect is routed to OnAvatarSelected, which forwards
 * the avatar through onAvatarSelected and hides the panel. Hide deactivates the children so the
 * next load picks them up again. On enable, the camera viewport is narrowed to line up with the
 * scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AvatarSelection : MonoBehaviour
{
    public AvatarLineup avatarLineup;
    public GameObject selectableAvatarPrefab;
    public GameObject container;
    public int margin;
    public SelectableAvatarEvent onAvatarSelected;
    public Camera viewportCamera;

    public RectTransform canvasTransform;
    public RectTransform scrollViewTransform;

    void OnEnable()
    {
        ResizeViewport();
    }

    void ResizeViewport()
    {
        // The scroll view's left offset as a fraction of canvas width, for example 192 / 1920 =
        // 0.1.
        float leftInset = scrollViewTransform.offsetMin.x / canvasTransform.sizeDelta.x;
        float canvasAspect = canvasTransform.sizeDelta.x / canvasTransform.sizeDelta.y;
        float aspect = (float)Screen.width / (float)Screen.height;
        // The fraction of screen width outside the canvas on each side; with a 1920x1080 canvas on
        // a 2560x1080 screen this is (1 - 1.778 / 2.370) * 0.5 = 0.125.
        float gap = (1 - canvasAspect / aspect) * 0.5f;
        // The canvas inset is rescaled to the canvas's share of the screen, (1 - 0.25) * 0.1 =
        // 0.075, then shifted by the gap to 0.2, leaving a viewport width of 0.6.
        float viewportLeft = (1 - gap * 2) * leftInset;
        viewportLeft += gap;
        // Insets the camera equally on both sides so the 3D avatars line up with the scroll view;
        // with viewportLeft above 0.5 the width would go negative.
        viewportCamera.rect = new Rect(viewportLeft, 0f, 1f - viewportLeft * 2f, 1f);
    }

    public void LoadTeamRoster(Teams team, bool _isHome = true, int[] excludedPlayerIDs = null)
    {
        gameObject.SetActive(true);
        List<BasketPlayer> roster = PlayerConfig.instance.GetActivePlayersOfTeam(team, excludedPlayerIDs);
        BasketballTeam basketballTeam = TeamConfig.instance.GetTeam(team);
        // Inactive children are included so that avatars hidden by Hide are reused.
        SelectableAvatar[] selectableAvatars = container.GetComponentsInChildren<SelectableAvatar>(true);
        // Resets the scroll position to the start of the row.
        container.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        float width = 200f;
        bool useDropDown = false;
        for (int i = 0, count = roster.Count; i < count; i++)
        {
            SelectableAvatar selectableAvatar = null;
            if (i < selectableAvatars.Length)
            {
                selectableAvatar = selectableAvatars[i];
                // Clears the lock state left over from a previous roster.
                selectableAvatar.Initialize();
            }
            else
            {
                GameObject go = Instantiate(selectableAvatarPrefab, container.transform);
                go.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
                go.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
                go.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                // Slots sit left-anchored at margin + i * (width + margin); with a margin of 20,
                // slot 2 starts at 460.
                go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(margin + i * (width + margin), 0, 0);
                selectableAvatar = go.GetComponent<SelectableAvatar>();
                // The listener is only added at creation, so reused avatars are not subscribed
                // twice.
                selectableAvatar.onSelect.AddListener(OnAvatarSelected);
            }
            selectableAvatar.gameObject.SetActive(true);
            selectableAvatar.Load(new PlayerInfo
            {
                player = roster[i],
                isHome = _isHome,
                team = basketballTeam
            });
            
            // If any loaded avatar is locked, the user panel is shown after the loop.
            if (selectableAvatar.isLocked)
            {
                useDropDown = true;
            }
            selectableAvatar.avatarLoader.avatarParts.SetLayer(LayerMask.NameToLayer("3dUIObjects"));
        }

        // The width covers every slot plus one leading margin; three players with a margin of 20
        // give 680.
        container.GetComponent<RectTransform>().sizeDelta = new Vector2(margin + roster.Count * (width + margin), 0);
        if (useDropDown)
        {
            UserPanel.Show();
        }
    }

    public void Clear()
    {
        // Walks backwards from the last child, so the index stays valid while children are queued
        // for destruction.
        for (int i = container.transform.childCount; i > 0; i--)
        {
            Destroy(container.transform.GetChild(i - 1).gameObject);
        }
    }

    public void OnAvatarSelected(SelectableAvatar selectableAvatar)
    {
        if (onAvatarSelected != null)
        {
            onAvatarSelected.Invoke(selectableAvatar);
        }

        // The panel hides only after the listeners have run.
        Hide();
    }

    public void Hide()
    {
        UserPanel.Hide();
        this.gameObject.SetActive(false);
        for (int i = 0, count = container.transform.childCount; i < count; i++)
        {
            container.transform.GetChild(i).gameObject.SetActive(false);
        }

    }

}

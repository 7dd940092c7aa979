/*
 * A selectable card showing a team logo and two player portraits. Load fills it. OnClick marks it
 * selected through WillSelect, then reports itself through onClick, and ignores clicks while
 * already selected. Only an outside call to WillSelect(false) clears the selection.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class QuickTeamItem : MonoBehaviour
{

    public Image teamImage;
    public Image teamImageMask;
    public Image player1Image;
    public Image player2Image;
    public Action<QuickTeamItem> onClick;

    public BasketballTeam team;
    public bool isSelected;
    public BasketPlayer player1;
    public BasketPlayer player2;

    public void Load(BasketballTeam _team, BasketPlayer _player1, BasketPlayer _player2)
    {
        team = _team;
        player1 = _player1;
        player2 = _player2;

        // The same logo sprite goes to both the image and its mask.
        teamImageMask.sprite = teamImage.sprite = Resources.Load<Sprite>(team.logoLocation);
        player1Image.sprite = Resources.Load<Sprite>(player1.getTeamPlayerData(team.TeamID).portraitLocation);
        player2Image.sprite = Resources.Load<Sprite>(player2.getTeamPlayerData(team.TeamID).portraitLocation);
    }

    public void OnClick()
    {
        if (!isSelected)
        {
            WillSelect(true);

            if (onClick != null)
                onClick(this);
        }
    }


    public void TransitionIn(float delay = 1f)
    {
        // Stops any earlier tween on this card so two tweens do not fight over anchoredPosition.
        Go.killAllTweensWithTarget(GetComponent<RectTransform>());

        // The card jumps to y = 300 and bounces down over 0.25 seconds, after the delay, to the
        // position it held when called.
        var startPos = GetComponent<RectTransform>().anchoredPosition;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(startPos.x, 300);

        var tween = new Tween(
                    GetComponent<RectTransform>(),
                    0.25f
                    , new TweenConfig().vector2Prop("anchoredPosition", startPos).setDelay(delay).setEaseType(EaseType.BounceOut)
                    );

        Go.addTween(tween);
    }

    public void WillSelect(bool willSelect)
    {
        if (willSelect)
        {
            isSelected = true;
            // Selection greys all three images to (100, 100, 100) and hides the mask overlay;
            // deselecting restores white and the mask.
            teamImage.color = player2Image.color = player1Image.color = new Color32(100, 100, 100, 255);
            teamImageMask.gameObject.SetActive(false);
        }
        else
        {
            isSelected = false;
            teamImage.color = player2Image.color = player1Image.color = Color.white;
            teamImageMask.gameObject.SetActive(true);
        }
    }
}

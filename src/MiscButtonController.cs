/*
 * Slides a holder panel between its scene-placed Y position, which is the shown state, and
 * closePosition, swapping the button sprite to match. A separate handler records the game as rated
 * and then opens its store page.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MiscButtonController : MonoBehaviour 
{
    public Transform holder;
    public float showSpeed;
    float showPosition;
    public float closePosition;
    public bool isToggled;
    public Image moreBtn;
    public Sprite buttonUp;
    public Sprite buttonDown;

	// Use this for initialization
	void Start () 
    {
        
            // The shown Y is read before any move, so the holder must sit at its shown position in
            // the editor. If isToggled is false, Start then snaps it to closePosition.
            showPosition = holder.localPosition.y;
            if (isToggled)
            {
                holder.localPosition = new Vector2(holder.localPosition.x, showPosition);
                moreBtn.sprite = buttonDown;
            }
            else
            {
                holder.localPosition = new Vector2(holder.localPosition.x, closePosition);
                moreBtn.sprite = buttonUp;
            }
    }

    public void Toggle()
    {
        if (isToggled)
        {
            // The state and sprite change at once, while the slide itself takes showSpeed seconds.
            holder.DOLocalMoveY(closePosition, showSpeed);
            isToggled = false;
            moreBtn.sprite = buttonUp;
        }
        else
        {
            holder.DOLocalMoveY(showPosition, showSpeed);
            isToggled = true;
            moreBtn.sprite = buttonDown;
        }
    }

    public void RateGameButtonOnClick()
    {
        // The flag is set before the page opens, so it is recorded whether or not the user
        // actually rates.
        SaveCore.PlayerSaveData.HadRatedGame = 1;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.renrivik.phslam");
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// Snaps a horizontal ScrollRect to one page per team. Page positions are sampled once in
/// InitScrollSnap, and when a drag ends the content eases to the nearest stored page.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class HorizontalScrollSnap : MonoBehaviour {
    /// <summary>
    /// the container the screens or pages belong to
    /// </summary>
    [Tooltip("the container the screens or pages belong to")]
    public Transform ScreensContainer;

    /// <summary>
    /// position of all the different screens or pages within the content screen
    /// </summary>
    private List<Vector3> _positions;
    /// <summary>
    /// how many screens or pages are there within the content
    /// </summary>
    [Tooltip("how many screens or pages are there within the content")]
    private int screens = 1;
    /// <summary>
    /// which screen or page to start on (starting at 1 for you designers)
    /// </summary>
    [Tooltip("which screen or page to start on (starting at 1 for you designers)")]
    public int StartingScreen = 1;


    /// <summary>
    /// scrollrect on this game object
    /// </summary>
    private ScrollRect _scroll_rect;
	
    /// <summary>
    /// lerping vars
    /// </summary>
    private Vector3 _lerp_target;
    private bool _lerp;

    private System.Action onDragEndAction;
    private System.Action onDragAction;
    private System.Action onLerpDoneAction;

    
	public void Awake () {
      
        
	}
	
    /// <summary>
    /// Must run before any drag or lerp, because it caches the ScrollRect and fills the snap
    /// positions. The layout must already hold every page, since each sample reads where the
    /// container lands.
    /// </summary>
    public void InitScrollSnap(List<BasketballTeam> teams)
	{
        _scroll_rect = gameObject.GetComponent<ScrollRect>();
        // Inertia is off so the content stops when released instead of sliding on and fighting the
        // snap lerp.
        _scroll_rect.inertia = false;
        _lerp = false;

        // record the different positions'
        _positions = new List<Vector3>();
        Screens= teams.Count;
         if(Screens > 0)
         {
                //divide screens the scrollbar to find the different points to snap to
             for(int i = 0; i < Screens; i++)
             {
                // Stops are evenly spaced. With 5 teams, i = 0..4 gives 0, 0.25, 0.5, 0.75 and 1,
                // and the container's local position at each is stored.
                _scroll_rect.horizontalNormalizedPosition = (float)i / (float)(Screens -1);
                _positions.Add(ScreensContainer.localPosition);
             }
         }
         
       

        // starting screen
        _scroll_rect.horizontalNormalizedPosition = (float)(StartingScreen - 1) / (float)(Screens - 1);

        Debug.Log("horizontal Normalize Pos " + _scroll_rect.horizontalNormalizedPosition);

        // A QUAVITIATeamLogo component is expected on this same object.
        QUAVITIATeamLogo quavitiaTeamLogo = GetComponent<QUAVITIATeamLogo>();
        quavitiaTeamLogo.InitTeamLogo(teams);
     }


    /// <summary>
    /// The index is 1-based, like StartingScreen. With 5 screens, index 3 gives (3-1)/4 = 0.5.
    /// </summary>
    public void setScreen(int index)
    {
        float newPos = ((float)index-1) / ((float)(Screens - 1));
        _scroll_rect.horizontalNormalizedPosition = newPos;
    }

    /// <summary>
    /// Returns a zero-based index, rounded to the nearest page. At 0.6 with 5 screens, 0.6*4 = 2.4
    /// rounds to 2.
    /// </summary>
    public int getScreenIndex()
    {
        //starts at zero
        int index = (int)System.Math.Round((_scroll_rect.horizontalNormalizedPosition * ((float)(Screens - 1))));
        return index;
    }
	
    /// <summary>
    /// Lerp to target
    /// </summary>
    private void Update()
    {
        if (_lerp)
        {
            // Each frame covers 10*deltaTime of the remaining distance, so the motion eases out
            // and ends only through the threshold below.
            ScreensContainer.localPosition = Vector3.Lerp(ScreensContainer.localPosition, _lerp_target, 10 * Time.deltaTime);
            // An exponential lerp never lands exactly on the target, so this 0.1 unit threshold is
            // what ends the snap and fires the done action.
            if (Vector3.Distance(ScreensContainer.localPosition, _lerp_target) < 0.1f)
            {
                _lerp = false;

                //call the lerp done action
                if(onLerpDoneAction != null)
                {
                    onLerpDoneAction();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing while horizontal scrolling is disabled. The snap target is picked from where
    /// the drag left the content.
    /// </summary>
    public void DragEnd()
    {
        if (_scroll_rect.horizontal)
        {
            //start lerping
            _lerp = true;

            //set the target to lerp to 
            _lerp_target = FindClosestFrom(ScreensContainer.localPosition, _positions);

            //execute on drag end action
            if(onDragEndAction != null) { onDragEndAction(); }
        }
    }

    /// <summary>
    /// stop lerping while dragging
    /// </summary>
    public void OnDrag()
    {
        // Clearing the flag keeps Update from pulling the content while the user drags it.
        _lerp = false;
    }

    public void BeginDrag()
    {
        if(onDragAction != null) { onDragAction(); }
    }
    /// <summary>
    /// Find closes vector from current position in the array of positions
    /// </summary>
    /// <param name="start"></param>
    /// <param name="positions"></param>
    /// <returns></returns>
    private Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
    {
        Vector3 closest = Vector3.zero;
        float distance = Mathf.Infinity;

        // Searches the stored snap positions. If the list is empty, the result is Vector3.zero.
        foreach (var position in _positions)
        {
            
            if (Vector3.Distance(start, position) < distance)
            {
                distance = Vector3.Distance(start, position);
                closest = position;
            }
        }

        return closest;
    } 
    public int Screens
    {
        get{ return screens; }

        set{ screens = value; }
    }

    /// <summary>
    /// Assigning replaces any handler; += adds one alongside the others.
    /// </summary>
    public System.Action OnDragEndAction
    {

       get{ return onDragEndAction; }

       set{ onDragEndAction = value; }

    }

    public System.Action OnDragAction
    {

       get{ return onDragAction; }

       set{ onDragAction = value; }

    }

    public System.Action OnLerpDoneAction
    {

       get{ return onLerpDoneAction; }

       set{ onLerpDoneAction = value; }

    }

}

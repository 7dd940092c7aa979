/*
 * Shows one ad on a set of vertically filled images and wipes it away on request. ChangeBackImage
 * loads an ad's sprites and duration, and ChangeAds switches to scrolling so that Update drains
 * each image's fill toward zero. When an image empties, OnTweenComplete moves the block behind its
 * siblings, refills the images, returns to waiting and invokes the callback given to Initialize,
 * so Initialize must run before any wipe ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdPosterBlock : MonoBehaviour 
{
	public Image[] ads;
	
	TweenFlow flow, flowShow;
	
	public string currentID;
	
	enum ScrollStatus
	{
		waiting,
		scrolling
	}
	
	public float duration;
	
	ScrollStatus status;
	System.Action OnChangeAdComplete;
	public void Start ()
	{
		status = ScrollStatus.waiting;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (status == ScrollStatus.waiting) {
			return;
		}
		ChangeAds2 ();
	}
	
	public void ChangeAds2()
	{
		
		for (int i = 0; i < ads.Length; i++) {
			Image img = ads [i];
			// Fill drops by 0.3 per second, so a full image empties in about 3.3 seconds; the
			// assignment inside the test keeps the new value.
			if ((img.fillAmount = Mathf.MoveTowards(img.fillAmount, 0f, .3f * Time.deltaTime)) <= 0) {
				img.fillAmount = 0;
				OnTweenComplete ();
			}
		}
	}
	
	
	public void ChangeBackImage (AdModel2 admodel)
	{
		duration = admodel.duration;
		
		if (admodel.displayType == AdDisplayType.single) {
			for (int i = 0; i < ads.Length; i++) {
				Image img = ads [i];
				img.sprite = admodel.sprites [0];
				img.type = Image.Type.Filled;
				img.fillMethod = Image.FillMethod.Vertical;
				img.fillOrigin = (int)Image.OriginVertical.Bottom;
				img.fillAmount = 1;
			}
		}
		else if (admodel.displayType == AdDisplayType.sequence) {
			int spriteIndex = 0;
			for (int i = 0; i < ads.Length; i++) {
				Image img = ads [i];
				img.sprite = admodel.sprites [spriteIndex];
				img.type = Image.Type.Filled;
				img.fillMethod = Image.FillMethod.Vertical;
				img.fillOrigin = (int)Image.OriginVertical.Bottom;
				img.fillAmount = 1;
				spriteIndex++;
				// Sprites repeat when there are more images than sprites: three images and two
				// sprites get sprites 0, 1, 0.
				if(spriteIndex > admodel.sprites.Length - 1){
					spriteIndex = 0;
				}
			}
		}
		
		
	}
	public void Initialize(System.Action OnAdsChange)
	{
		OnChangeAdComplete = OnAdsChange;
	}
	
	public void ChangeAds()
	{
		status = ScrollStatus.scrolling;
	}
	public void OnTweenComplete()
	{
		// As first sibling the block is drawn beneath the other one, so its refill happens out of
		// view.
		transform.SetAsFirstSibling ();
		
		for (int i = 0; i < ads.Length; i++) {
			Image img = ads [i];
			img.fillAmount = 1;
		}
		status = ScrollStatus.waiting;
		OnChangeAdComplete.Invoke ();
	}
	
	public void FillAds()
	{
		for (int i = 0; i < ads.Length; i++) {
			Image img = ads [i];
			img.fillAmount = .9f;
		}
	}
	
}

/*
 * Rotates a list of ads through two AdPosterBlocks that alternate as front and back. InitializeAds
 * puts the first ad on blockA and the second on blockB. Update counts time, and once the shown
 * ad's duration passes it reports that ad and wipes the front block. The block's completion calls
 * MoveToBack, which loads the next ad on the block now behind and resumes counting with the new
 * front ad's duration.
 */
using UnityEngine;

public class AdsScroller : MonoBehaviour 
{
	public AdPosterBlock blockA;
	public AdPosterBlock blockB;
	
	public bool changeAds;
	public float adsMaxDisplay;
	
	public float deltaTime;

	public bool stopCounting;
	
	AdModel2[] ads;
	public int currentAdIndex;
	AdType adType;
	
	private string currentID;
	private string nextID;
	
	System.Action<string, string, float> scrollComplete;
	
	public void InitializeAds(AdType type, AdModel2[] ads, System.Action<string, string, float> scrollComplete = null)
	{
		
		this.ads = ads;
		this.scrollComplete = scrollComplete;
		
		adType = type;
		currentAdIndex = 0;
		
		blockA.ChangeBackImage (ads [currentAdIndex]);
		adsMaxDisplay = ads [currentAdIndex].duration;
		currentID = ads[currentAdIndex].adID;
		
		
		// Afterward currentAdIndex points at the next ad to load; with two ads it wraps back to 0.
		NextIndex ();
		blockB.ChangeBackImage (ads [currentAdIndex]);
		nextID = ads[currentAdIndex].adID;
		NextIndex ();
	}
	
	void NextIndex()
	{
		currentAdIndex++;
		if(currentAdIndex > ads.Length - 1){
			currentAdIndex = 0;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
		stopCounting = false;

		blockB.Initialize (MoveToBack);
		blockA.Initialize (MoveToBack);

	}
	
	// Update is called once per frame
	void Update () 
	{

		if (stopCounting) {
			return;
		}

		deltaTime += Time.deltaTime;

		if (deltaTime >= adsMaxDisplay)
		{
			if(scrollComplete != null)
				scrollComplete(currentID, adType.ToString(), adsMaxDisplay);

			deltaTime = 0;

			stopCounting = true;
			ChangeAds ();
		}
	}
	
	
	public void ChangeAds()
	{
		// Sibling index 1 draws on top, so that block is wiped and the other block's duration
		// becomes the next display time.
		if (blockB.transform.GetSiblingIndex () == 1) {
			
			nextDuration = blockA.duration;
			blockB.ChangeAds ();
			
		}
		else {
			nextDuration = blockB.duration;
			blockA.ChangeAds ();		
		}
	}
	
	
	
	public void ChangeBackAd()
	{
		
		if (blockB.transform.GetSiblingIndex () == 0) {
			
			blockB.ChangeBackImage (ads[currentAdIndex]);
		}
		else {
			blockA.ChangeBackImage (ads[currentAdIndex]);		
		}
		
		currentID = nextID;
		nextID = ads[currentAdIndex].adID;
		NextIndex ();
	}
	
	float nextDuration;
	
	
	private void MoveToBack()
	{
		ChangeBackAd ();
		
		adsMaxDisplay = nextDuration;
		
		
		stopCounting = false;
		
	}
	
}

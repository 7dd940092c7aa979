/*
 * Builds the campaign flow as four sibling panels under one controller object: team selection,
 * then conference and difficulty selection, then eliminations, then playoffs. Each panel's buttons
 * call the QUAVITIACampaignController methods that move between them. TeamSelection is created
 * without false, while the other three panels are created with it. The controller is returned so
 * MenuScene can link it to CampaignScreen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The campaign panels inside "ScreenTest": team selection, conference and difficulty, eliminations, playoffs.
// The controller's object is the campaign screen (inactive until CampaignScreen shows it); the caller sets screenManager.
public static partial class MenuScene
{
	/// <summary>
	/// The order here sets each cup's campaign ID: index i gives ID i+1, so ALLFILIPINO_CUP is 1
	/// and CHRISTMAS_CUP is 5.
	/// </summary>
	static readonly CupType[] conferenceCups = { CupType.ALLFILIPINO_CUP, CupType.GOVERNORS_CUP, CupType.COMMISSIONERS_CUP, CupType.RENRIVIK_CUP, CupType.CHRISTMAS_CUP };

	static QUAVITIACampaignController BuildCampaign(Transform root)
	{
		var go = SceneKit.Obj("CampaignScreen", root, false);
		var c = go.AddComponent<QUAVITIACampaignController>();

		c.teamSelection = SceneKit.Obj("TeamSelection", go.transform);
		var ts = c.teamSelection.transform;
		c.teamRosterController = SceneKit.TeamCarousel("TeamCarousel", ts);
		c.teamRosterController.gameObject.SetActive(true);
		c.campaignText = SceneKit.Label("Campaign", ts);
		c.progressText = SceneKit.Label("Progress", ts);
		c.winText = SceneKit.Label("Wins", ts);
		c.loseText = SceneKit.Label("Losses", ts);
		// The controller keeps the start button's Text, looked up among its children including
		// inactive ones.
		c.startButtonText = SceneKit.Button("Start", ts, c.StartCampaign).GetComponentInChildren<Text>(true);
		c.resetButton = SceneKit.Button("Reset", ts, c.ResetTeamCampaign);

		c.campaignSelection = SceneKit.Obj("CampaignSelection", go.transform, false);
		var cs = c.campaignSelection.transform;
		// The four difficulty options are listed in the same order as the selectors' difficulty
		// numbers 1 to 4.
		c.difficultyOption = Option("Difficulty", cs, c.DifficultyChanged, "rookie", "veteran", "legend", "hardcore");
		c.scrollViews = new List<GameObject>();
		for (int d = 1; d <= 4; d++)
		{
			// There is one selector per difficulty, created with false, and each holds all five
			// cups, making twenty items in all.
			var selector = SceneKit.Add<ConferenceItemSelector>("Conferences" + d, cs, false);
			selector.difficulty = d;
			selector.items = new List<ConferenceItem>();
			for (int i = 0; i < conferenceCups.Length; i++)
			{
				var item = SceneKit.Add<ConferenceItem>(conferenceCups[i].ToString(), selector.transform);
				item.coinText = SceneKit.Label("Coins", item.transform);
				item.gemText = SceneKit.Label("Gems", item.transform);
				item.cupNameText = SceneKit.Label("Cup", item.transform);
				item.trophy = SceneKit.Obj("Trophy", item.transform, false);
				item.selected = SceneKit.Obj("Selected", item.transform, false);
				// Copying into campaignID gives each lambda its own value. Capturing i instead
				// would give every lambda the loop's final value, so every button would call
				// SetChosenCampaign(6).
				int campaignID = i + 1;
				var button = item.gameObject.AddComponent<Button>();
				button.onClick.AddListener(() => c.SetChosenCampaign(campaignID));
				// Listeners run in the order added, so the campaign is chosen before the selector
				// reacts to the click.
				button.onClick.AddListener(() => selector.OnClick(item));
				selector.items.Add(item);
			}
			c.scrollViews.Add(selector.gameObject);
		}
		var conferenceSelection = SceneKit.Add<ConferenceSelection>("ConferenceSelection", cs);
		SceneKit.Button("AllFilipino", conferenceSelection.transform, conferenceSelection.OnQUAVITIAConference);
		SceneKit.Button("Commissioner", conferenceSelection.transform, conferenceSelection.OnCommissioner);
		SceneKit.Button("Governors", conferenceSelection.transform, conferenceSelection.OnGovernors);
		SceneKit.Button("Proceed", cs, c.ProceedToEliminationScreen);
		SceneKit.Button("Back", cs, c.GoToTeamSelection);

		c.eliminations = SceneKit.Obj("Eliminations", go.transform, false);
		var et = c.eliminations.transform;
		c.eliminations.AddComponent<EliminationSimulator>();
		// The conference selection reaches the elimination panel through this reference rather
		// than through the controller.
		conferenceSelection.eliminationScreen = c.eliminations;
		var elimination = c.eliminations.AddComponent<EliminationScreen>();
		var standings = SceneKit.Obj("Standings", et);
		standings.AddComponent<ScrollRect>();
		elimination.scrollSnap = standings.AddComponent<UIScrollSnap>();
		elimination.scrollSnap.ScreensContainer = SceneKit.Obj("Content", standings.transform).transform;
		// A standing row with one Text child, created with false and kept as rosterItemPrefab.
		elimination.rosterItemPrefab = SceneKit.Obj("StandingItem", et, false);
		SceneKit.Label("Text", elimination.rosterItemPrefab.transform);
		elimination.enemyText = SceneKit.Label("Enemy", et);
		elimination.playButton = SceneKit.Button("Play", et, c.GoToVSScreenFromElimination).gameObject;
		// This Back button both returns to team selection and calls ShowTeamProgress, in that
		// order.
		SceneKit.Button("Back", et, c.GoToTeamSelection).onClick.AddListener(c.ShowTeamProgress);

		c.playOffs = SceneKit.Obj("PlayOffs", go.transform, false);
		var playoffs = c.playOffs.AddComponent<PlayOffSimulator>();
		playoffs.logic = c;
		playoffs.bracketText = SceneKit.Label("Brackets", c.playOffs.transform);
		playoffs.playButton = SceneKit.Button("Play", c.playOffs.transform, c.GoToVSScreenFromPlayOffs).gameObject;
		SceneKit.Button("Back", c.playOffs.transform, c.GoToTeamSelection).onClick.AddListener(c.ShowTeamProgress);
		return c;
	}
}

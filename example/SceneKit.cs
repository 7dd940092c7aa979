/*
 * Builds Unity scene objects in code the way the editor would lay them out: named GameObjects
 * under a parent Transform, components added, and serialized fields wired by hand or through
 * reflection. Obj is the base every other helper goes through; Add, Label and Button stack on it,
 * and the larger builders (Modal, Avatar, RosterPicker, TeamCarousel) assemble whole component
 * trees from those. Those larger builders create their root inactive and fill every field first.
 * Unity runs Awake and OnEnable only when an object becomes active, so the components never see an
 * unwired field. TeamCarousel leaves its root inactive for the caller.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small helpers the scene builders share: what the editor does when it lays out a scene.
public static class SceneKit
{
	public static GameObject Obj(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name);
		// worldPositionStays is false, so the child sits at its parent's origin instead of keeping
		// a world-space pose.
		if (parent != null) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		// Each component gets its own new GameObject; with active false it is added to an inactive
		// object, so its Awake waits until that object is activated.
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick)
	{
		var button = Add<Button>(name, parent);
		// A null onClick adds no listener; Modal passes null for all three of its buttons.
		if (onClick != null) button.onClick.AddListener(onClick);
		// The caption is a child named "Text" that shows the button's own name, so Button("Yes",
		// ...) reads Yes.
		Label("Text", button.transform, name);
		return button;
	}

	// Sets a private [SerializeField] field, as the inspector would.
	public static void SetField(object target, string field, object value)
	{
		// Looks up public and non-public instance fields on target's runtime type by exact name;
		// if no field of that name is found there, GetField returns null and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	// The one ModalPanel of a scene, active, with every part ModalPanel reads.
	public static ModalPanel Modal(Transform parent)
	{
		// The root starts inactive so that ModalPanel wakes only after every reference below is
		// set.
		var go = Obj("ModalPanel", parent, false);
		var modal = go.AddComponent<ModalPanel>();
		modal.modalPanelObject = Obj("Panel", go.transform);
		var panel = modal.modalPanelObject.transform;
		modal.header = Label("Header", panel);
		modal.question = Label("Question", panel);
		modal.imagePanel = Add<Image>("ImagePanel", panel);
		modal.image = Add<Image>("Image", modal.imagePanel.transform);
		modal.gifPlayer = Add<OldMoatGames.AnimatedGifPlayer>("Gif", panel);
		modal.popupgirlAnimator = Add<Animator>("PopupGirl", go.transform);
		modal.yesButton = Button("Yes", panel, null);
		modal.noButton = Button("No", panel, null);
		modal.cancelButton = Button("Cancel", panel, null);
		// Icon order is none, coin, gem.
		modal.iconButtons = new[] { Obj("IconNone", panel), Obj("IconCoin", panel), Obj("IconGem", panel) };
		// The arrow popup is an inactive template object carrying ArrowPopup.
		modal.arrowPopupPrefab = Obj("ArrowPopup", go.transform, false);
		modal.arrowPopupPrefab.AddComponent<ArrowPopup>();
		// Activating only now lets ModalPanel's Awake and OnEnable find every reference already
		// assigned.
		go.SetActive(true);
		return modal;
	}

	// A 3D player avatar: PlayerDirection above the head root, FaceSwapper and AvatarLoader on it.
	public static AvatarLoader Avatar(string name, Transform parent, bool active = true)
	{
		var go = Obj(name, parent, false);
		var direction = go.AddComponent<PlayerDirection>();
		// Nested as name > HeadRoot > Pivot > Face; the sprite renderer and the transform that
		// FaceSwapper drives both live on the deepest child.
		var face = Obj("Face", Obj("Pivot", Obj("HeadRoot", go.transform).transform).transform);
		var swapper = go.AddComponent<FaceSwapper>();
		swapper.renderer = face.AddComponent<SpriteRenderer>();
		swapper.faceTransform = face.transform;
		swapper.direction = direction;
		// All five Head slots get an object, so none of them is null.
		swapper.back = new Head { HeadLocation = "" };
		swapper.side = new Head { HeadLocation = "" };
		swapper.front = new Head { HeadLocation = "" };
		swapper.exp1 = new Head { HeadLocation = "" };
		swapper.exp2 = new Head { HeadLocation = "" };
		var loader = go.AddComponent<AvatarLoader>();
		loader.faceSwapper = swapper;
		loader.avatarParts = new AvatarLoader.AvatarParts { parts = new[] { face } };
		// With active false the avatar stays fully built but dormant until someone activates it.
		go.SetActive(active);
		return loader;
	}

	// The substitution picker: PlayerRosterContoller (active) with its AvatarSelection (hidden until a roster loads).
	public static PlayerRosterContoller RosterPicker(Transform parent)
	{
		var go = Obj("PlayerRoster", parent, false);
		var selection = Add<AvatarSelection>("AvatarSelection", go.transform, false);
		selection.onAvatarSelected = new SelectableAvatarEvent();
		selection.container = Obj("Container", selection.transform);
		// Adding RectTransform replaces the plain Transform, turning the container into a UI
		// layout node.
		selection.container.AddComponent<RectTransform>();
		selection.margin = 10;
		selection.viewportCamera = Add<Camera>("ViewportCamera", selection.transform);
		selection.canvasTransform = Obj("Canvas", selection.transform).AddComponent<RectTransform>();
		selection.canvasTransform.sizeDelta = new Vector2(1280, 720);
		selection.scrollViewTransform = Obj("ScrollView", selection.transform).AddComponent<RectTransform>();
		// The SelectableAvatar template lives inactive beside the selection; its Button click
		// forwards to SelectableAvatar.OnClick.
		var prefab = Obj("SelectableAvatar", go.transform, false);
		prefab.AddComponent<RectTransform>();
		var avatar = prefab.AddComponent<SelectableAvatar>();
		avatar.namePlate = new NamePlate { infoText = Label("Name", prefab.transform) };
		avatar.onSelect = new SelectableAvatarEvent();
		avatar.border = Obj("Border", prefab.transform);
		avatar.unlockButton = Obj("Unlock", prefab.transform, false);
		avatar.avatarLoader = Avatar("Avatar", prefab.transform);
		prefab.AddComponent<Button>().onClick.AddListener(avatar.OnClick);
		selection.selectableAvatarPrefab = prefab;
		var controller = go.AddComponent<PlayerRosterContoller>();
		controller.avatarSelection = selection;
		go.SetActive(true);
		return controller;
	}

	// A team carousel: ScrollRect, UIScrollSnap and QUAVITIATeamRosterController over one page per team
	// (named after its Teams value, with a CanvasGroup), and the team announcer. Built inactive.
	public static QUAVITIATeamRosterController TeamCarousel(string name, Transform parent)
	{
		var go = Obj(name, parent, false);
		go.AddComponent<ScrollRect>().horizontal = true;
		var content = Obj("Content", go.transform).transform;
		// One page per Teams value, in enum declaration order, each named after its value.
		foreach (Teams team in System.Enum.GetValues(typeof(Teams)))
			Obj(team.ToString(), content).AddComponent<CanvasGroup>();
		go.AddComponent<UIScrollSnap>().ScreensContainer = content;
		var roster = go.AddComponent<QUAVITIATeamRosterController>();
		roster.content = content;
		go.AddComponent<QUAVITIATeamAnnouncer>();
		// Returned without activation, so the caller decides when these components wake up.
		return roster;
	}
}

/*
 * Exercises the game's GUI scripts against the static Engine. Each test registers frame, context
 * and prefab assets in Resources, builds a scene with Play or Engine.Scene, advances time with
 * Engine.Run or RunSeconds, and then checks the hierarchy, transforms, active states and component
 * fields. Gui gives a GUIHelperBasic with its own camera and a Root object. Frame and Context pair
 * a DB data item with a prefab of the same name. MakeList returns a started list of 200 by 100
 * cells, three to a line. The tween checks take a frame as 1/60 s, the default Time.deltaTime, so
 * 30 frames make half a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiTests : GameTest
{
	/// <summary>
	/// Keeps the argument its OnShow receives, so a test can see a frame's argument reach its
	/// contexts, and still calls the base OnShow so the normal show behaviour runs.
	/// </summary>
	class ArgContext : NGUIFrameContext
	{
		public object arg;

		public override void OnShow(object a)
		{
			arg = a;
			base.OnShow(a);
		}
	}

	class Receiver : MonoBehaviour
	{
		public int told;

		void OnItemSelect(GUIListItem item) { told++; }
	}

	/// <summary>
	/// The Root object hangs under the helper, and Frames and RateUs look for created frames under
	/// GUIHelperBasic.Instance.RootObject.
	/// </summary>
	static GUIHelperBasic Gui()
	{
		var gui = Add<GUIHelperBasic>("GUI");
		gui.guiCamera = gui.gameObject.AddComponent<Camera>();
		gui.RootObject = new GameObject("Root");
		gui.RootObject.transform.parent = gui.transform;
		return gui;
	}

	static NGUIFrameInfo Frame(string name, params NGUIContextFrameInfo[] contexts)
	{
		var info = Item<NGUIFrameInfo>(name);
		info.frameContexts = contexts;
		Prefab(name, typeof(NGUIFrame));
		return info;
	}

	static NGUIContextFrameInfo Context(string name, params System.Type[] types)
	{
		Prefab(name, types);
		return Item<NGUIContextFrameInfo>(name);
	}

	static GUIList MakeList()
	{
		var item = Prefab("Item", typeof(GUIListItem), typeof(GUIListItemSelectable));
		GUIList list = null;
		Play(() => {
			list = Add<GUIList>("List");
			list._prefabItem = item.GetComponent<GUIListItem>();
			list.cellWidth = 200;
			list.cellHeight = 100;
			list.maxPerLine = 3;
		});
		return list;
	}

	/// <summary>
	/// Joins the linked objects of the item components in child order, so "abcde" means one item
	/// per datum, in data order.
	/// </summary>
	static string Linked(GUIList list) { return string.Concat(list.GetComponentsInChildren<GUIListItem>().Select(i => i.GetInternalLinkedObject())); }

	static void Near(Vector3 a, Vector3 b) { Assert.True((a - b).magnitude < 1e-3f, a + " != " + b); }

	[Fact]
	public void Frames()
	{
		// Shop has no contexts, and Late is a context that scales in over one second.
		NGUIFrameInfo menu = Frame("Menu", Context("Ctx", typeof(ArgContext))), shop = Frame("Shop");
		var late = Context("Late", typeof(ArgContext));
		late.isTweenFrame = true;
		late.showTweenType = GUITweenType.scale;
		late.durationTimeShow = 1f;
		Play(() => {
			Engine.Set(Gui().gameObject.AddComponent<FrameOnLoad>(), "additionalFrames", new[] { menu });
			Engine.Set(Add<GUIStart>("Start"), "onLoadFrame", shop);
		});
		// FrameOnLoad opened Menu as the GUI came up empty, then GUIStart opened Shop over it
		var frames = GUIHelperBasic.Instance.RootObject.GetComponentsInChildren<NGUIFrame>(true);
		Assert.Equal("Menu(Clone),Shop(Clone)", string.Join(",", frames.Select(f => f.name)));
		Assert.False(frames[0].IsShowing || frames[0].gameObject.activeSelf);
		Assert.True(frames[1].IsShowing && frames[1].contextRoot.name == "ContextRoot" && frames[1].transform.Find("PopUpRoot"));
		var again = NGUIFrame.CreateFrame(menu, "arg");
		Assert.Equal("arg", again.GetComponentInChildren<ArgContext>().arg);
		NGUIFrameContext.AddContext(late, again.contextRoot, again);
		var added = again.contextRoot.Find("Late(Clone)").GetComponent<ArgContext>();
		// 30 frames at 1/60 s is half of Late's one-second scale tween, so its x scale is expected
		// mid-way, between 0.3 and 0.7; opening the new Menu has also deactivated Shop.
		Engine.Run(30);
		Assert.Equal("arg", added.arg);
		Assert.InRange(added.transform.localScale.x, 0.3f, 0.7f);
		Assert.False(frames[1].gameObject.activeSelf);
		Add<GUIFrameBackButton>("Back").SendMessage("G_InstantBack");
		Assert.True(frames[1].gameObject.activeSelf && !again.gameObject.activeSelf);
	}

	[Fact]
	public void Tweens()
	{
		NGUIContextFrameInfo fade = Context("Fade"), grow = Context("Grow");
		// The UIPanel sits inside the Fade prefab so that Fade's alpha tween has a panel to
		// change.
		Add<UIPanel>("Panel").transform.SetParent(Resources.Load<GameObject>("Prefab/Fade").transform);
		var menu = Frame("Menu", fade, grow);
		menu.isTweenFrame = fade.isTweenFrame = grow.isTweenFrame = true;
		menu.durationTimeShow = fade.durationTimeShow = grow.durationTimeShow = 1f;
		menu.showTweenType = GUITweenType.move;
		fade.showTweenType = GUITweenType.alpha;
		grow.showTweenType = GUITweenType.scale;
		Play(() => Gui());
		var frame = NGUIFrame.CreateFrame(menu).transform;
		var panel = frame.GetComponentInChildren<UIPanel>();
		var scaled = frame.Find("ContextRoot").Find("Grow(Clone)");
		// After 30 frames, which is half of each one-second tween, the move (as a share of 1000
		// units to the left), the panel alpha and the Grow scale must all be mid-way.
		Engine.Run(30);
		Assert.All(new[] { -frame.localPosition.x / 1000, panel.alpha, scaled.localScale.x }, v => Assert.InRange(v, 0.3f, 0.7f));
		// 40 more frames make 70, about 1.17 s, which is past every tween's end, so each must sit
		// at its final value.
		Engine.Run(40);
		Near(Vector3.zero, frame.localPosition);
		Near(Vector3.one, scaled.localScale);
		Assert.Equal(1f, panel.alpha);
	}

	[Fact]
	public void HiddenMoveTweensShowBackInPlace()
	{
		// A context hidden with a move tween and shown again after going back from another frame
		// must be back at the origin, and so must its frame, not left at a tween offset.
		var slide = Context("Slide");
		var menu = Frame("Menu", slide);
		menu.isTweenFrame = slide.isTweenFrame = true;
		menu.showTweenType = menu.hideTweenType = slide.showTweenType = slide.hideTweenType = GUITweenType.move;
		Play(() => Gui());
		var frame = NGUIFrame.CreateFrame(menu);
		var ctx = frame.GetComponentInChildren<NGUIFrameContext>();
		Engine.Run(2);
		ctx.OnHide();
		NGUIFrame.CreateFrame(Frame("Shop"));
		Engine.Run(2);
		GUIHelperBasic.Instance.GoBack();
		ctx.OnShow(null);
		Engine.Run(2);
		Near(Vector3.zero, frame.transform.localPosition);
		Near(Vector3.zero, ctx.transform.localPosition);
	}

	[Fact]
	public void RateUs()
	{
		var rate = Frame("Rate");
		Activatable on = null;
		GUIRateUsButtonContext ctx = null;
		Play(() => {
			Gui();
			ctx = Add<GUIRateUsButtonContext>("RateUs");
			ctx.rateUsFrameInfo = rate;
			ctx.lockItems = new ILockable[] { Add<Activatable>("A"), on = Add<Activatable>("B") };
		});
		var root = GUIHelperBasic.Instance.RootObject.transform;
		// No Rate frame opens while both lockables are incomplete; one completed lockable opens
		// one under the root, and an empty lock list then opens another.
		ctx.OnShow(null);
		Assert.Equal(0, root.childCount);
		on.Complete();
		ctx.OnShow(null);
		Assert.Equal(1, root.childCount);
		ctx.lockItems = new ILockable[0];
		ctx.OnShow(null);
		Assert.Equal(2, root.childCount);
	}

	[Fact]
	public void ButtonPanel()
	{
		GUIButtonPanelContext panel = null;
		Transform button = null;
		Engine.Scene("Menu", () => {
			panel = Add<GUIButtonPanelContext>("Panel");
			var mark = new GameObject("Mark").transform;
			mark.position = new Vector3(0, 100, 0);
			Engine.Set(panel, "_height", mark);
			button = new GameObject("Play").transform;
		});
		Engine.Scene("ConstructionScene", () => { });
		Engine.LoadFirst();
		panel.RememberButtonClecked(button.gameObject);
		Assert.Equal("Play", PlayerPrefs.GetString("ClickeButton", ""));
		Application.LoadLevel(0);
		Engine.Run(2);
		// Two frames into the reloaded scene, the button is expected part-way up to the mark at y
		// 100, and on the mark, to one decimal place, after three seconds.
		Assert.InRange(button.position.y, 1f, 99f);
		Engine.RunSeconds(3);
		Assert.Equal(100f, button.position.y, 1);
		panel.G_LoadConstructionScene();
		Engine.Run(1);
		Assert.Equal("ConstructionScene", Application.loadedLevelName);
		Application.LoadLevel(0);
		Engine.Run(1);
		Application.Quit();
		Assert.Equal("", PlayerPrefs.GetString("ClickeButton", null));
	}

	[Fact]
	public void List()
	{
		var list = MakeList();
		var receiver = Add<Receiver>("Receiver");
		Engine.Set(list, "ReceiverOnSelection", receiver);
		list.ForceUpdate2(new[] { "a", "b", "c", "d", "e" });
		Engine.RunSeconds(2);
		Assert.Equal("abcde", Linked(list));
		Assert.Equal(new Vector3(200, -50, 0), list.transform.GetChild(4).localPosition);
		// Three clicks, two of them on the same item, must give two selections, so a click on the
		// already selected item tells the receiver nothing.
		foreach (int i in new[] { 1, 1, 2 })
			list.transform.GetChild(i).SendMessage("OnMouseDown");
		Assert.Equal(2, receiver.told);
		list.ForceClear();
		Assert.Equal(0, list.transform.childCount);
	}

	[Fact]
	public void ListClearsOldItemsAndGrowsDown()
	{
		var list = MakeList();
		list.arrangement = UIGrid.Arrangement.Vertical;
		list.maxPerLine = 0;
		list.ForceUpdate2(new[] { "x", "y" });
		// The second update must replace the first update's items rather than add to them, as the
		// later "abc" check shows.
		list.ForceUpdate2(new[] { "a", "b", "c" });
		Engine.RunSeconds(2);
		Assert.Equal("abc", Linked(list));
		Assert.Equal(new Vector3(0, -100, 0), list.transform.GetChild(2).localPosition);
		list.ForceUpdate(null);
		Engine.Run(1);
		Assert.Equal(0, list.transform.childCount);
	}

	[Fact]
	public void Tabs()
	{
		var content = new GameObject[2];
		GUITab second = null;
		Play(() => {
			var view = Add<GUITabView>("Tabs");
			for (int i = 0; i < 2; i++) {
				second = Add<GUITab>("Tab");
				second.transform.parent = view.transform;
				second.isDefault = i == 0;
				Engine.Set(second, "contentRoot", content[i] = new GameObject("Content"));
			}
		});
		Assert.True(content[0].activeSelf && !content[1].activeSelf);
		second.Show(null);
		Assert.True(!content[0].activeSelf && content[1].activeSelf);
	}

	[Fact]
	public void Follow()
	{
		Transform target = null;
		UILabel label = null;
		Play(() => {
			Gui().guiCamera.orthographic = true;
			Add<Camera>("Main").tag = "MainCamera";
			target = new GameObject("Target").transform;
			target.position = new Vector3(2, 1, 10);
			label = Add<UILabel>("Label");
			var follow = label.gameObject.AddComponent<GUIFollow>();
			follow.Target = target;
			follow.offset = Vector3.zero;
		});
		Vector3 seen = Camera.main.WorldToViewportPoint(target.position), shown = GUIHelperBasic.Instance.guiCamera.WorldToViewportPoint(label.transform.position);
		// The label must sit where the GUI camera shows it at the same viewport x and y as the
		// main camera shows the target.
		Near(new Vector3(seen.x, seen.y), new Vector3(shown.x, shown.y));
		Assert.True(label.transform.position.z == 0 && label.enabled);
		// With the target behind the main camera, the label must be disabled after one frame.
		target.position = new Vector3(0, 0, -10);
		Engine.Run(1);
		Assert.False(label.enabled);
	}

	[Fact]
	public void Localize()
	{
		UILocalizedLabel loc = null;
		Play(() => {
			loc = Add<UILabel>("Label").gameObject.AddComponent<UILocalizedLabel>();
			loc.key = "menu.play";
		});
		Engine.Run(1);
		// Translate is expected to add exactly one UILocalize and to leave the key itself as the
		// label text.
		loc.Translate();
		Assert.Single(loc.GetComponentsInChildren<UILocalize>());
		Assert.Equal("menu.play", loc.GetComponent<UILabel>().text);
	}

	[Fact]
	public void UiScale()
	{
		Transform scaler = null;
		Renderer sorted = null, strip = null;
		Play(() => {
			scaler = Add<GUIResolutionScaler>("Scaler").transform;
			sorted = Add<Renderer>("Sorted");
			(sorted.gameObject.AddComponent<UISortBehavior>().widgetInFrontOfMe = Add<UILabel>("Front")).depth = 3001;
			strip = Add<Renderer>("Strip");
			Engine.Set(strip.gameObject.AddComponent<UVTextureAnimator>(), "selfAnimate", true);
		});
		Engine.RunSeconds(1);
		// Screen defaults to 1280 by 720, so the expected y scale is 0.1 × 1280 / 720, about
		// 0.178.
		Near(new Vector3(0.1f, 0.1f * 1280 / 720, 1f), scaler.localScale);
		Assert.Equal(3000, sorted.material.renderQueue);
		Assert.Equal(0.1f * Time.time, strip.material.GetTextureOffset("_MainTex").x, 4);
	}

	[Fact]
	public void UiHelpers()
	{
		Camera world = null, ui = null;
		GameObject icon = null, thing = null;
		Play(() => {
			world = Add<Camera>("World");
			// The world camera sees layer 0 only, and the orthographic UI camera at z -10 sees
			// layer 5 only, which is the icon's layer.
			world.cullingMask = 1;
			ui = Add<Camera>("UI");
			ui.orthographic = true;
			ui.cullingMask = 1 << 5;
			ui.transform.position = new Vector3(0, 0, -10);
			icon = new GameObject("Icon") { layer = 5 };
			icon.transform.position = new Vector3(1, 2, 0);
			thing = new GameObject("Thing");
		});
		var sprite = Add<UISprite>("Sprite");
		var info = ScriptableObject.CreateInstance<NGUISpriteInfo>();
		info.mAtlas = Add<UIAtlas>("Atlas");
		info.mSpriteName = "key";
		sprite.ForceUpdateSprite(info);
		Assert.True(sprite.atlas == info.mAtlas && sprite.spriteName == "key");
		var onScreen = ui.WorldToScreenPoint(icon.transform.position);
		icon.PositionToWord(thing);
		Near(onScreen, world.WorldToScreenPoint(icon.transform.position));
		float z = icon.transform.position.z;
		icon.StartDragObject();
		icon.UpdateDragging(new Vector2(100, 200));
		icon.StopDragging();
		// After the drag to (100, 200) the icon must show there on the UI camera, with screen z
		// equal to z + 10, its distance from the camera at z -10.
		Near(new Vector3(100, 200, z + 10), ui.WorldToScreenPoint(icon.transform.position));
	}
}

/*
 * Assembles the game scene in code. It first makes sure the promotion prefabs and manager exist.
 * It then creates the camera, the world with its spawn pool and controllers, the game manager, and
 * the UI canvas with its panels, guides and tip dialog. All of this goes under a Root object that
 * stays inactive while it is built. Components are connected by setting their serialized fields by
 * name through Wiring's Set, as a saved scene would hold them. AutoFill then gives every reference
 * field still null a blank object, and only afterwards is Root activated, which starts the
 * components' lifecycle. Templates for instantiation and the spawn pool sit under a separate
 * inactive holder, created once and shared by all builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
	// The game's scene, as Unity would load it: every object the game's files ask for, wired as their
	// code implies, built under an inactive root and then activated. The prefabs that Instantiate and
	// the spawn pool hand out stay under an inactive holder.
	public static class Scene
	{
		/// <summary>
		/// Set to the root of the most recent Build; each call assigns a new one.
		/// </summary>
		public static GameObject Root { get; private set; }
		/// <summary>
		/// Inactive holder for templates, created on the first Build and reused afterwards.
		/// </summary>
		static Transform prefabs;

		public static GameObject Build()
		{
			PromotPrefabs.Register();
			// Creates the SDK manager before any game component exists.
			PromotSystem.PromotSystemManagers.Instance();
			if (prefabs == null)
			{
				GameObject holder = new GameObject("GamePrefabs");
				holder.SetActive(false);
				prefabs = holder.transform;
			}
			Root = new GameObject("Root");
			// Root stays inactive during wiring, so no Awake or OnEnable runs before its fields
			// are set; activation at the end starts them all together.
			Root.SetActive(false);
			Transform root = Root.transform;

			Camera camera = Add<Camera>("Main Camera", root);
			camera.transform.position = new Vector3(0, 10, -50);
			CameraMoveController cameraMove = camera.gameObject.AddComponent<CameraMoveController>();

			Transform world = Node("World", root).transform;
			SceneController scene = world.gameObject.AddComponent<SceneController>();
			SpawnPool pool = Add<SpawnPool>("Pool", world);
			// The pool gets ground tiles for modes 0 and 1, then the three clouds Cloud_01,
			// Cloud_02 and Cloud_03.
			pool.prefabs.Add(Ground(0));
			pool.prefabs.Add(Ground(1));
			GameObject[] clouds = new GameObject[3];
			for (int i = 0; i < clouds.Length; i++)
			{
				clouds[i] = Node("Cloud_0" + (i + 1), prefabs);
				clouds[i].AddComponent<CloudItem>();
				pool.prefabs.Add(clouds[i].transform);
			}
			Set(scene, "spawnPool", pool);
			Set(scene, "cloudPrefabs", clouds);
			Set(scene, "mainCamera", camera);
			// Both arrays are in the same order, normal first and hard second.
			Set(scene, "home", new[] { Node("HomeNormal", world), Node("HomeHard", world) });
			Set(scene, "skyBoxMaterials", new[] { new Material { name = "SkyNormal" }, new Material { name = "SkyHard" } });

			Transform ballParent = Node("BallParent", world).transform;
			ballParent.position = new Vector3(0, 1, -20);
			Transform start = Node("Start", world).transform;
			// The start point shares the ball parent's position (0, 1, -20).
			start.position = ballParent.position;
			PlayBallController playBall = Add<PlayBallController>("PlayBall", world);
			// Creates 9 ball children here and 18 bat children for the role, named Ball0 to Ball8
			// and Bat0 to Bat17.
			Set(playBall, "ballItems", Children(playBall.transform, "Ball", 9));
			playBall.gameObject.SetActive(false);
			RoleController role = Add<RoleController>("Role", world);
			Set(role, "bats", Children(role.transform, "Bat", 18));
			Add<CannonController>("Cannon", world);
			GameObject effects = Node("Effects", world);
			effects.AddComponent<EffectController>();
			effects.AddComponent<ColliderEffectController>();
			effects.AddComponent<BorderEffect>();

			GameObject game = Node("Game", root);
			game.AddComponent<SoundManager>();
			FBGManager manager = game.AddComponent<FBGManager>();
			Set(manager, "cameraMove", cameraMove);
			Set(manager, "playAniBallTrans", playBall.transform);
			Set(manager, "ballPrefab", Ball());
			Set(manager, "ballParentTrans", ballParent);
			Set(manager, "startTrans", start);
			Set(manager, "ballFlyAngle", new Vector3(0, 1.2f, 1f));

			Transform canvas = Add<CanvasScaler>("Canvas", root).transform;
			UIController ui = UI(canvas, manager);
			CheckFirstLogin login = game.AddComponent<CheckFirstLogin>();
			// Index 2 is the spin panel, because UI fills viewpanel as raise, manual, spin, store,
			// mode.
			Set(login, "spinPanel", ((ViewPanel[])Get(ui, "viewpanel"))[2].gameObject);

			// Runs after all explicit wiring, so only fields still null are filled. It walks both
			// Root and the template holder, including inactive children.
			foreach (Component c in Root.GetComponentsInChildren<Component>(true)) AutoFill(c);
			foreach (Component c in prefabs.GetComponentsInChildren<Component>(true)) AutoFill(c);
			// AutoFill would have given this null Transform field a blank node, so it is reset to
			// null here.
			Set(manager, "currentBallTrans", null);
			Root.SetActive(true);
			return Root;
		}

		// A ground tile: its floor (tagged Ground, top at y 0 once placed) and the side walls
		// (tagged Border), 3000 long.
		static Transform Ground(int mode)
		{
			GameObject tile = Node("Ground" + mode, prefabs);
			// The floor's physics material has bounciness 0.6 and dynamic friction 0.3; the walls
			// get none.
			PhysicMaterial grass = new PhysicMaterial { bounciness = 0.6f, dynamicFriction = 0.3f };
			BoxCollider floor = Add<BoxCollider>("Floor", tile.transform);
			floor.tag = "Ground";
			// Center 1450 with length 3100 makes the floor span z from -100 to 3000, and x from 0
			// to 1640.
			floor.center = new Vector3(820, 0, 1450);
			floor.size = new Vector3(1640, 78, 3100);
			floor.material = grass;
			// Walls 10 wide centered at x -5 and 1645 span -10 to 0 and 1640 to 1650, flush with
			// the floor edges and 400 high.
			foreach (float x in new[] { -5f, 1645f })
			{
				BoxCollider wall = Add<BoxCollider>("Border", tile.transform);
				wall.tag = "Border";
				wall.center = new Vector3(x, 200, 1450);
				wall.size = new Vector3(10, 400, 3100);
			}
			return tile.transform;
		}

		static GameObject Ball()
		{
			GameObject ball = Node("Ball", prefabs);
			Rigidbody body = ball.AddComponent<Rigidbody>();
			ball.AddComponent<SphereCollider>();
			BaseballItem item = ball.AddComponent<BaseballItem>();
			// Assigns the body to the field as BaseballItem names it, and gives it nine Skin
			// children, Skin0 to Skin8, as an array.
			Set(item, "rigibody", body);
			Set(item, "ballItems", Children(ball.transform, "Skin", 9).ToArray());
			return ball;
		}

		static UIController UI(Transform canvas, FBGManager manager)
		{
			UIController ui = Add<UIController>("UI", canvas);
			Set(manager, "uiController", ui);
			Transform t = ui.transform;
			Transform menu = Node("Menu", t).transform;
			ToggleGroup group = menu.gameObject.AddComponent<ToggleGroup>();
			// allowSwitchOff lets all five menu toggles be off at once.
			group.allowSwitchOff = true;
			// Same order as the viewpanel array built below.
			string[] menuNames = { "Raise", "Manual", "Spin", "Store", "Mode" };
			Toggle[] toggles = new Toggle[menuNames.Length];
			for (int i = 0; i < toggles.Length; i++)
			{
				toggles[i] = Add<Toggle>(menuNames[i], menu);
				toggles[i].group = group;
			}
			Set(ui, "menuToggle", toggles);
			Set(ui, "bottomMenuTrans", menu);
			Set(ui, "leftReviseBtn", Add<LongPressEventTrigger>("LeftRevise", t));
			Set(ui, "rightReviseBtn", Add<LongPressEventTrigger>("RightRevise", t));
			Set(ui, "reviseEnergySlider", Add<Image>("Slider", Node("Energy", t).transform));
			Set(ui, "signcontroller", Sign(t));
			UiAnimation impact = Add<UiAnimation>("ImpactAni", t);
			Set(impact, "frames", new[] { Resources.Load<Sprite>("Ani/impact1"), Resources.Load<Sprite>("Ani/impact2") });
			impact.gameObject.SetActive(false);
			Set(ui, "playBallAni", impact);
			Add<ArrowController>("Arrow", t);

			Transform panels = Node("Panels", canvas).transform;
			ClaimPanelController claim = Panel<ClaimPanelController>("ClaimPanel", panels);
			claim.gameObject.AddComponent<eeGames.Widget.UITween>().widgetName = "ClaimPanel";
			Set(claim, "timeFreezer", claim.gameObject.AddComponent<TimeFreezer>());
			eeGames.Widget.UITween rate = Add<eeGames.Widget.UITween>("RateOver", panels);
			rate.widgetName = "RateOver";
			Label("Text", rate.transform, "Enjoying the game? Rate it!");
			// The Close button hides the RateOver panel by calling SetActive(false) on it.
			Button("Close", rate.transform, rate.gameObject, "SetActive", false);
			rate.gameObject.SetActive(false);

			RaisePanelController raise = Panel<RaisePanelController>("RaisePanel", panels);
			// Four raise buttons with four level and four cost texts; the same index names one
			// upgrade's button and texts, named Raise0, Level0, Cost0 and so on.
			Set(raise, "raiseButtons", Many<Button>(raise.transform, "Raise", 4));
			Set(raise, "levelTexts", Many<Text>(raise.transform, "Level", 4));
			Set(raise, "costTexts", Many<Text>(raise.transform, "Cost", 4));
			ManualController manual = Manual(panels);
			ViewPanel spin = Spin(panels);
			StorePanelController store = Panel<StorePanelController>("StorePanel", panels);
			// The store has five packs, each with a button, a price text and a coin text at the
			// same index.
			Set(store, "packButtons", Many<Button>(store.transform, "Pack", 5));
			Set(store, "priceTexts", Many<Text>(store.transform, "Price", 5));
			Set(store, "coinTexts", Many<Text>(store.transform, "Coins", 5));
			ModeSelectPanelController mode = Panel<ModeSelectPanelController>("ModePanel", panels);
			Set(ui, "viewpanel", new ViewPanel[] { raise, manual, spin, store, mode });
			Set(ui, "raisepanel", raise);
			Set(ui, "manualpanel", manual);
			Set(ui, "storepanel", store);
			Set(ui, "modepanel", mode);
			Set(ui, "claimpanel", claim);

			TaskPanelController task = Add<TaskPanelController>("TaskPanel", t);
			Transform grid = Node("Grid", Node("Content", Add<ScrollRect>("Scroll", task.transform).transform).transform).transform;
			Set(task, "grid", grid.gameObject.AddComponent<GridLayoutGroup>());
			// The task item template is kept inactive under the grid.
			TaskItem taskItem = Add<TaskItem>("Item", grid);
			Set(taskItem, "currentSlider", Add<Image>("Slider", Node("Progress", taskItem.transform).transform));
			Transform buyButtons = Node("buyButtons", taskItem.transform).transform;
			Set(taskItem, "buyButtons", buyButtons.gameObject);
			Set(taskItem, "buyBtn", Add<Button>("buyBtn", buyButtons));
			Set(taskItem, "priceText", Add<Text>("priceText", buyButtons));
			// WatchAd returns the component, but this field takes its GameObject.
			Set(taskItem, "watchAdsBtn", WatchAd("WatchAd", buyButtons).gameObject);
			taskItem.gameObject.SetActive(false);
			Set(ui, "taskpanel", task);

			CoinPanelController coin = Panel<CoinPanelController>("CoinPanel", panels);
			Set(coin, "doubleBtn", WatchAd("Double", coin.transform));
			Set(ui, "coinpanel", coin);

			FillController fill = Panel<FillController>("FillPanel", panels);
			Set(fill, "adsBtn", WatchAd("WatchAd", fill.transform));
			Button freeFill = Add<Button>("Free", fill.transform);
			Set(fill, "freeBtnObj", freeFill.gameObject);
			Set(fill, "iconSprites", new[] { Resources.Load<Sprite>("Icon/reset"), Resources.Load<Sprite>("Icon/revise") });
			Set(fill, "iconImage", new[] { Add<Image>("Icon", fill.transform) });
			Set(ui, "fillpanel", fill);
			Set(ui, "infopanel", Panel<InfoPanelController>("InfoPanel", panels));
			Set(ui, "cannonpanel", Panel<CannonPanelController>("CannonPanel", panels));

			CannonBuyPanelController cannonBuy = Panel<CannonBuyPanelController>("CannonBuyPanel", panels);
			CannonButton cannonButton = Add<CannonButton>("CannonButton", t);
			// One Button is shared: CannonButton holds the component, and CannonBuyPanel holds its
			// GameObject.
			Button cannonBtn = Add<Button>("Button", cannonButton.transform);
			Set(cannonButton, "cannonButton", cannonBtn);
			Set(cannonButton, "cannonBuyPanel", cannonBuy.gameObject);
			Set(cannonBuy, "cannonBtn", cannonBtn.gameObject);
			Set(ui, "cannonbuypanel", cannonBuy);

			FirstPurchasePanelController first = Panel<FirstPurchasePanelController>("FirstPurchasePanel", panels);
			ScrollRect firstScroll = Add<ScrollRect>("Scroll", first.transform);
			Transform firstGrid = Node("Grid", Node("Content", firstScroll.transform).transform).transform;
			Set(first, "scroll", firstScroll);
			Set(first, "grid", firstGrid.gameObject.AddComponent<GridLayoutGroup>());
			Add<OutletsItem>("Item", firstGrid).gameObject.SetActive(false);
			Set(ui, "firstpurchasepanel", first);
			Set(ui, "nowalnpanel", Panel<NoWlanPanelController>("NoWlanPanel", panels));

			RemoveAdsController removeAds = Panel<RemoveAdsController>("RemoveAdsPanel", panels);
			// The RemoveAdsButton sits on the main UI and calls Show on the remove-ads panel.
			Set(removeAds, "removeAdsButton", Button("RemoveAdsButton", t, removeAds, "Show").gameObject);
			// The search includes inactive children, since the spin panel was created inactive.
			Set(removeAds, "lotteryReward", spin.GetComponentInChildren<LotteryReward>(true));
			Set(ui, "removeadspanel", removeAds);

			Guides(canvas, freeFill);
			Tip(canvas);
			return ui;
		}

		static T Panel<T>(string name, Transform parent) where T : ViewPanel
		{
			T panel = Add<T>(name, parent);
			// Every panel starts inactive.
			panel.gameObject.SetActive(false);
			return panel;
		}

		static TargetSignController Sign(Transform parent)
		{
			TargetSignController sign = Add<TargetSignController>("Sign", parent);
			Set(sign, "signSprites", new[] { Resources.Load<Sprite>("Sign/normal"), Resources.Load<Sprite>("Sign/record") });
			return sign;
		}

		// A watch-ad button: its tap watches an ad when one is ready.
		static WatchAdWitchTwoStates_FlyReward WatchAd(string name, Transform parent)
		{
			WatchAdWitchTwoStates_FlyReward watch = Add<WatchAdWitchTwoStates_FlyReward>(name, parent);
			// A click calls OnClickWatchVideo on the same object.
			watch.gameObject.AddComponent<Button>().onClick.AddPersistentListener(watch, "OnClickWatchVideo");
			return watch;
		}

		static ManualController Manual(Transform panels)
		{
			ManualController manual = Panel<ManualController>("ManualPanel", panels);
			Transform batGrid = Node("Grid", Add<ScrollRect>("BatScroll", manual.transform).transform).transform;
			Transform ballGrid = Node("Grid", Add<ScrollRect>("BallScroll", manual.transform).transform).transform;
			// The scroll rects are taken back from the grids' parents, the same objects created
			// just above.
			Set(manual, "batScrollRect", batGrid.parent.GetComponent<ScrollRect>());
			Set(manual, "ballScrollRect", ballGrid.parent.GetComponent<ScrollRect>());
			Set(manual, "batGrid", batGrid);
			Set(manual, "ballGrid", ballGrid);
			// The bat and ball item templates are inactive children of their grids.
			Add<BatItem>("Item", batGrid).gameObject.SetActive(false);
			Add<BallItem>("Item", ballGrid).gameObject.SetActive(false);
			Transform buttons = Node("buttons", manual.transform).transform;
			Set(manual, "buttons", buttons.gameObject);
			Set(manual, "watchAdsBtn", WatchAd("watchAdsBtn", buttons).gameObject);
			Set(manual, "buyBtn", Add<Button>("buyBtn", buttons));
			Set(manual, "claimBtn", Add<Button>("claimBtn", buttons));
			Set(manual, "coinBtn", Add<Button>("coinBtn", buttons));
			return manual;
		}

		// The daily spin: the wheel with a slot for each prize, its lights, the free, ad and bought
		// spins, the claim dialog and the reward animation, and the scene's event wiring.
		static ViewPanel Spin(Transform panels)
		{
			ViewPanel spin = Panel<ViewPanel>("SpinPanel", panels);
			LotteryReward reward = Add<LotteryReward>("Lottery", spin.transform);
			DailyLotteryReward daily = reward.gameObject.AddComponent<DailyLotteryReward>();
			daily.analyticsKeyWord = "Lottery";
			daily.lotteryReward = reward;
			LotteryBaseControl wheel = Add<LotteryBaseControl>("Wheel", spin.transform);
			// One slot per key in the Lottery schema; with no keys the wheel gets no slots.
			int slots = Main.Sington().GetKeysBySchema("Lottery").Count;
			for (int i = 0; i < slots; i++) wheel.items.Add(Add<LotteryBaseElement>("Slot" + i, wheel.transform));
			// When the wheel finishes, reward.OnReward runs.
			wheel.onActionFinished.AddPersistentListener(reward, "OnReward");
			reward.lottery = wheel;
			// The free spin button calls daily.DailyNormalSpinButtonClick and also serves as the
			// reward's lotteryButton.
			Button free = Button("SpinButton", spin.transform, daily, "DailyNormalSpinButtonClick");
			daily.normalButton = free.gameObject;
			reward.lotteryButton = free;
			WatchAdWitchTwoStates_FlyReward ad = WatchAd("WatchAdSpin", spin.transform);
			// A watched ad starts the wheel through reward.StartAction.
			ad.OnReward.AddPersistentListener(reward, "StartAction");
			daily.watchadbutton = reward.watchaAdButton = ad.gameObject;
			// The extra spins go and come back with the ad spin.
			daily.additionSpinButtons = Add<UnlockTypePanel>("ExtraSpin", ad.transform);
			reward.claimDialog = Add<LotteryItemClaimDialog>("ClaimDialog", spin.transform);
			reward.claimDialog.gameObject.SetActive(false);
			RewardAnimType fly = Add<RewardAnimType>("RewardFly", spin.transform);
			fly.positionType = FinalPosition.PositionType.Money;
			fly.gameObject.SetActive(false);
			reward.rewardTypes.Add(fly);
			// These listeners carry fixed arguments: true for both toggles and a 1-second delay
			// for the automatic spin.
			reward.additionInitAction.AddPersistentListener(reward, "ToggleLotteryButton", true);
			reward.emptyRewardAction.AddPersistentListener(reward, "ToggleWatchAdButton", true);
			reward.autoLotteryChangceRewardAction.AddPersistentListener(reward, "StartActionWithDelay", 1f);
			// When the reward has an action, daily.FinishSpinAction runs.
			reward.rewardHasAction.AddPersistentListener(daily, "FinishSpinAction");

			FlashLightControl lights = Add<FlashLightControl>("Lights", spin.transform);
			lights.lightsParent = lights.transform;
			// Eight lights, each with one On and one Off flag node.
			for (int i = 0; i < 8; i++)
			{
				FlashLight light = Add<FlashLight>("Light" + i, lights.transform);
				light.onStateFlags.Add(Node("On", light.transform));
				light.offStateFlags.Add(Node("Off", light.transform));
				lights.lightItems.Add(light);
			}
			return spin;
		}

		static void Guides(Transform canvas, Button freeFill)
		{
			GuideController guide = Add<GuideController>("Guides", canvas);
			GameObject bounce = Guide("BounceGuide", guide.transform, true);
			Label("Text", bounce.transform, "Tap to bounce the ball!");
			Set(guide, "bounceGuidePanel", bounce);
			Set(guide, "bounceGuideButton", Add<Button>("Tap", bounce.transform));
			GameObject revise = Guide("ReviseGuide", guide.transform, false);
			Set(guide, "reviseGuidePanel", revise);
			Set(guide, "reviseGuideHint", Label("Hint", revise.transform, "Hold to steer the ball").transform);
			Set(guide, "reviseGuideLeft", Add<LongPressEventTrigger>("Left", revise.transform));
			Set(guide, "reviseGuideRight", Add<LongPressEventTrigger>("Right", revise.transform));
			GameObject cannon = Guide("CannonGuide", guide.transform, true);
			Label("Text", cannon.transform, "Fire the cannon to fly further!");
			Set(guide, "cannonGuidePanel", cannon);
			Set(guide, "cannonGuideButton", Add<Button>("Fire", cannon.transform));
			// The FillPanel's Free button, created in UI and passed in.
			Set(guide, "freeFillButton", freeFill);
		}

		// A guide panel; one that waits for a tap stops game time while it is open.
		static GameObject Guide(string name, Transform parent, bool freeze)
		{
			GameObject panel = Node(name, parent);
			TimeFreezer freezer = panel.AddComponent<TimeFreezer>();
			// One flag sets both alwaysFreeze and alwaysUnFreeze: true for the bounce and cannon
			// guides, false for revise.
			freezer.alwaysFreeze = freezer.alwaysUnFreeze = freeze;
			panel.SetActive(false);
			return panel;
		}

		static void Tip(Transform canvas)
		{
			CommonTipController tip = Add<CommonTipController>("CommonTip", canvas);
			GameObject panel = Node("Panel", tip.transform);
			Set(tip, "panel", panel);
			Set(tip, "tipText", Label("Text", panel.transform, ""));
			Set(tip, "okBtn", Add<Button>("Ok", panel.transform));
			Set(tip, "cancelBtn", Add<Button>("Cancel", panel.transform));
			// The tip panel starts hidden.
			panel.SetActive(false);
		}

		static List<GameObject> Children(Transform parent, string name, int count)
		{
			List<GameObject> list = new List<GameObject>();
			// Names count from 0, e.g. name "Ball" with count 9 gives Ball0 to Ball8.
			for (int i = 0; i < count; i++) list.Add(Node(name + i, parent));
			return list;
		}

		static T[] Many<T>(Transform parent, string name, int count) where T : Component
		{
			T[] items = new T[count];
			for (int i = 0; i < count; i++) items[i] = Add<T>(name + i, parent);
			return items;
		}

		// As a scene with every reference set: each still empty engine-typed serialized field of the
		// game's components gets a blank object named after the field; lists and serializable values
		// get empty ones.
		static void AutoFill(Component c)
		{
			// Only components from the same assembly as UIController are filled; engine and
			// other-assembly components are skipped.
			if (c == null || c.GetType().Assembly != typeof(UIController).Assembly) return;
			// Walks each class up to MonoBehaviour; DeclaredOnly reads each field once, at the
			// class that declares it.
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public or [SerializeField] fields that are still null; anything set
					// earlier through Set is kept.
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					object value = null;
					// GameObject and Transform fields get a new child named after the field, under
					// the component's object.
					if (ft == typeof(GameObject)) value = Node(f.Name, c.transform);
					else if (ft == typeof(Transform) || ft == typeof(RectTransform)) value = Node(f.Name, c.transform).transform;
					else if (ft == typeof(Sprite)) value = Resources.Load<Sprite>(f.Name);
					else if (ft == typeof(Material)) value = new Material();
					else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(Component).Assembly) value = Node(f.Name, c.transform).AddComponent(ft);
					else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (typeof(IList).IsAssignableFrom(ft) || (ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(ft)))
						value = Activator.CreateInstance(ft);
					// Fields of any other type stay null.
					if (value != null) f.SetValue(c, value);
				}
		}
	}
}

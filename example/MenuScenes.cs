/*
 * Registers four menu-side scenes with EngineHost and builds each one entirely in code: every
 * builder creates objects and components through Kit, fills the components' fields by name with
 * Set, and hooks button clicks to the methods of the components it has just added. Splash,
 * ArmyDemo and Main call Managers first, so the kept managers and their user data exist before any
 * UI component of that scene; ClickTest does not. Main assembles one menu canvas from sections
 * (menu bar, mission select, play button, a top menu with store and gears tabs, level label,
 * options with cheats) and then adds the dialog canvas. Managers, LoadingPrefab, DialogCanvas and
 * CheatsCanvas are shared, and the level builder calls Managers and DialogCanvas too.
 */
using CommandoX;
using DortaTix;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The menu side's scenes ("Splash", "Main", "ArmyDemo", "ClickTest") and the builders that
	/// other scenes share: the kept managers, the loading screen prefab and the dialog canvas.
	/// </summary>
	public static class MenuScenes
	{
		/// <summary>
		/// Only maps scene names to builders; nothing is built until EngineHost runs one of them.
		/// </summary>
		public static void Register()
		{
			EngineHost.RegisterScene("Splash", BuildSplash);
			EngineHost.RegisterScene("Main", BuildMain);
			EngineHost.RegisterScene("ArmyDemo", BuildArmyDemo);
			EngineHost.RegisterScene("ClickTest", BuildClickTest);
		}

		#region Shared builders

		/// <summary>
		/// The managers kept across scene loads, each a root object with its keep flag set. The
		/// SavegameManager holds the game data. A scene loaded later has its own copies, which
		/// the Singleton destroys, so every scene that needs them can call this.
		/// </summary>
		public static SavegameManager Managers()
		{
			// The savegame comes first and gets its user data at once, so later readers in the
			// same build, such as LevelScenes.Build counting skinsData.skins, find it filled; the
			// caller gets it as the return value.
			SavegameManager savegame = Kept<SavegameManager>("SavegameManager");
			savegame.userData = GameContent.Create();
			Kept<GameData>("GameData");
			Kept<LevelStartData>("LevelStartData");
			Kept<IAPManager>("IAPManager");
			Kept<ADsManager>("ADsManager");
			Kept<TimeManager>("TimeManager");
			Kept<ColorManager>("ColorManager");
			Kept<SpriteManager>("SpriteManager")
				.Set("_lockedMedal", Kit.Sprite("MedalLocked"))
				.Set("_bronzeMedal", Kit.Sprite("MedalBronze"))
				.Set("_silverMedal", Kit.Sprite("MedalSilver"))
				.Set("_goldMedal", Kit.Sprite("MedalGold"))
				.Set("_levelButtonNormal", Kit.Sprite("LevelButtonNormal"))
				.Set("_levelButtonSelected", Kit.Sprite("LevelButtonSelected"))
				.Set("_weaponButtonNormal", Kit.Sprite("WeaponButtonNormal"))
				.Set("_weaponButtonSelected", Kit.Sprite("WeaponButtonSelected"))
				.Set("_objectiveNormal", Kit.Sprite("ObjectiveNormal"))
				.Set("_objectiveCompleted", Kit.Sprite("ObjectiveCompleted"));
			// Set directly on the returned component, after Kept has already flagged it to be
			// kept.
			Kept<ExtraBuildSettings>("ExtraBuildSettings").showLoadingAD = true;
			Kept<Settings>("Settings");
			Kept<CheatsManager>("CheatsManager");
			Kept<WeaponManager>("WeaponManager");
			return savegame;
		}

		/// <summary>
		/// Adds T on a new root object and sets its _dontDestroyOnLoad field; returning the
		/// component lets callers chain further Set calls, as SpriteManager does.
		/// </summary>
		static T Kept<T>(string name) where T : Component
		{
			return Kit.Add<T>(name).Set("_dontDestroyOnLoad", true);
		}

		/// <summary>
		/// The loading screen prefab: the level's objectives, a health-pack offer (watch an ad, or
		/// go on) and the loading bar.
		/// </summary>
		public static GameObject LoadingPrefab()
		{
			// Built with Kit.Prefab rather than Kit.Go, and every call makes a new one, so
			// ArmyDemo and the Play button each hold their own loading screen.
			GameObject root = Kit.Prefab("LoadingScreen");
			root.AddComponent<Canvas>();
			LoadingScreen loading = root.AddComponent<LoadingScreen>();

			GameObject objectives = Kit.Go("LoadingObjectives", root);
			// Three icon and text slots, indexes 0 to 2, one for each objective a level sets up
			// (two goals and the time limit with id 2).
			Image[] icons = new Image[3];
			Text[] texts = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				icons[i] = Kit.Image(objectives, "ObjectiveIcon" + i);
				texts[i] = Kit.Text(objectives, "ObjectiveText" + i);
			}

			GameObject preload = Kit.Go("PreloadPanel", root);
			Kit.Text(preload, "HealthPackOffer", "Watch an AD to start with a health pack");
			// These call straight into the LoadingScreen added above, so that component must exist
			// before the buttons are made.
			Kit.Button(preload, "LoadingWatchADButton", loading.ClickWatchADButton, "Watch AD");
			Kit.Button(preload, "LoadingNextButton", loading.ClickNextButton, "Next");

			// As with NewDialog's trailing false, the loading panel starts inactive while the
			// preload panel with the offer shows.
			GameObject panel = Kit.Go("LoadingPanel", root, false);
			Kit.Text(panel, "LoadingText", "Loading...");
			Image bar = Kit.Image(panel, "LoadingBar", "LoadingBar");
			// Set to 0 so the bar shows empty until loading fills it.
			bar.fillAmount = 0f;

			// The icon and text arrays go in together and index alike: icons[i] pairs with
			// texts[i].
			loading.Set("_loadingPanel", panel).Set("_preloadPanel", preload).Set("_loadingBar", bar)
				.Set("_objectiveImage", icons).Set("_objectiveText", texts);
			return root;
		}

		/// <summary>
		/// The dialog canvas: a popup text dialog (title, content, OK) and the raycast blocker.
		/// </summary>
		public static CommandoX.DialogCanvas DialogCanvas()
		{
			// Each call builds a fresh canvas; Main, ArmyDemo and every level scene call it once.
			GameObject root = Kit.Go("DialogCanvas");
			root.AddComponent<Canvas>();
			CommandoX.DialogCanvas canvas = root.AddComponent<CommandoX.DialogCanvas>();

			PopupTextDialog popup = Kit.Add<PopupTextDialog>("PopupTextDialog", root);
			// The dialog sits under the popup object, and its OK button closes it through
			// Dialog.CloseDialog rather than through the popup.
			Dialog dialog = NewDialog(popup.gameObject, "PopupDialog");
			Text title = Kit.Text(dialog.gameObject, "PopupTitle");
			Text content = Kit.Text(dialog.gameObject, "PopupContent");
			Kit.Button(dialog.gameObject, "PopupOKButton", dialog.CloseDialog, "OK");
			popup.Set("_dialog", dialog).Set("_titleText", title).Set("_contentText", content);

			// The blocker has no sprite and starts inactive; the canvas gets its GameObject, not
			// the Image.
			Image blocker = Kit.Image(root, "RaycastBlocker", null, false);
			canvas.Set("_popupTextDialog", popup).Set("_raycastBlockerDialog", blocker.gameObject);
			return canvas;
		}

		/// <summary>
		/// An inactive dialog whose shade fades in while it grows, in 0.2 s each way.
		/// </summary>
		static Dialog NewDialog(GameObject parent, string name)
		{
			// An 800 by 500 rect created inactive; the shade fills it as a child.
			RectTransform rect = Kit.Rect(name, parent, 800f, 500f, false);
			Image shade = Kit.Image(rect.gameObject, "Shade");
			Dialog dialog = rect.gameObject.AddComponent<Dialog>();

			ImageColorTransformation fade = new ImageColorTransformation();
			fade.image = shade;
			// A speed of 5 gives the 0.2 s the summary states: 1 / 5 = 0.2 s for opening and the
			// same for closing.
			fade.opening.animationSpeed = fade.closing.animationSpeed = 5f;
			RectTransformScaleTransformation grow = new RectTransformScaleTransformation();
			grow.rectTransform = rect;
			grow.opening.animationSpeed = grow.closing.animationSpeed = 5f;

			// Each list holds one transformation, so the dialog animates just the shade colour and
			// its own scale.
			dialog.Set("_imageColorAnimations", new ImageColorTransformation[] { fade })
				.Set("_rectTransformScaleAnimations", new RectTransformScaleTransformation[] { grow });
			return dialog;
		}

		#endregion

		#region Splash, army demo, click test

		static void BuildSplash()
		{
			// Managers runs before the splash UI so the kept objects exist from the very first
			// scene.
			Managers();
			GameObject canvas = Kit.Go("SplashCanvas");
			canvas.AddComponent<Canvas>();
			Kit.Image(canvas, "SplashLogo", "DortaTixLogo");
			canvas.AddComponent<Splash>();
		}

		static void BuildArmyDemo()
		{
			Managers();
			DialogCanvas();
			GameObject canvas = Kit.Go("ArmyDemoCanvas");
			canvas.AddComponent<Canvas>();
			CommandoX.ArmyDemo demo = canvas.AddComponent<CommandoX.ArmyDemo>();
			demo.loadingPrefab = LoadingPrefab();
			// Weapon indexes for the demo's two slots: slot one gets 3, slot two gets 2.
			demo.slot01ActiveWeapon = 3;
			demo.slot02ActiveWeapon = 2;
			Kit.Text(canvas, "ArmyDemoTitle", "Army demo");
			Kit.Button(canvas, "StartDemoButton", demo.StartDemo, "Start demo");
		}

		/// <summary>
		/// The click popup test: a mouse press shows "5100" rising from the clicked point.
		/// </summary>
		static void BuildClickTest()
		{
			// ClickTest skips Managers; it makes its own tagged camera because PopUpTexts is given
			// that camera to place the popups.
			GameObject cameraObject = Kit.Go("Main Camera");
			cameraObject.tag = "MainCamera";
			Camera camera = cameraObject.AddComponent<Camera>();
			GameObject canvas = Kit.Go("PopUpCanvas");
			canvas.AddComponent<Canvas>();
			LevelHud.PopUpTexts(canvas, camera);
			// The global:: prefix names the Test type at the root namespace.
			Kit.Add<global::Test>("ClickTest");
		}

		#endregion

		#region Main (the menu)

		static void BuildMain()
		{
			// The user data from Managers drives the store, which makes one button per salary
			// bonus and per skin.
			UserData data = Managers().userData;
			Kit.Add<GUIManager>("GUIManager");
			GameObject canvas = Kit.Go("MenuCanvas");
			canvas.AddComponent<Canvas>();

			MenuBar(canvas);
			MissionSelect(canvas);
			PlayButton(canvas);
			// The top menu is returned so the level label can follow whether a tab is open.
			MultiPanel topMenu = TopMenu(canvas, data);
			LevelLabel(canvas, topMenu);
			// The cheats prefab is made before the options so the Cheats button can instantiate
			// it.
			GameObject cheats = CheatsCanvas();
			OptionsDropdown(canvas, cheats);
			DialogCanvas();
		}

		static void MenuBar(GameObject canvas)
		{
			GameObject bar = Kit.Go("MenuBar", canvas);
			Kit.Image(bar, "CashIcon", "Cash");
			Text salary = Kit.Text(bar, "SalaryText");
			Kit.Image(bar, "StarIcon", "Star");
			Text stars = Kit.Text(bar, "StarsText");
			// Only the two texts are wired; the icons are plain images.
			bar.AddComponent<MenuBar>().Set("_salaryText", salary).Set("_totalStarsText", stars);
		}

		static void PlayButton(GameObject canvas)
		{
			// Created with no handler because the MenuPlayButton it calls does not exist yet; the
			// listener is added once it does.
			Button button = Kit.Button(canvas, "PlayButton", null, "Play");
			MenuPlayButton play = button.gameObject.AddComponent<MenuPlayButton>().Set("_loadingPrefab", LoadingPrefab());
			button.onClick.AddListener(play.Click);
		}

		/// <summary>
		/// The season browser: a title bar of five boxes, left/right buttons and the season panel
		/// (a template that the script clones into a second one).
		/// </summary>
		static void MissionSelect(GameObject canvas)
		{
			GameObject root = Kit.Go("MissionSelect", canvas);
			// The title bar's arrays go to the panel below as separate fields.
			TitleBar titles = new TitleBar(root, "SeasonTitle");
			Button left = Kit.Button(root, "LeftButton", null, "<");
			Button right = Kit.Button(root, "RightButton", null, ">");
			SeasonPanel season = SeasonPanel(root);

			MissionSelectPanel panel = root.AddComponent<MissionSelectPanel>()
				.Set("_seasonPanelObject", season.gameObject).Set("_leftButton", left).Set("_rightButton", right)
				.Set("_titleBar", titles.bar).Set("_titleTexts", titles.texts)
				.Set("_titleImages", titles.boxes).Set("_titleLineImages", titles.lines);
			// Listeners are added after the panel exists, since they call its methods.
			left.onClick.AddListener(panel.EnvironmentLeftButtonClick);
			right.onClick.AddListener(panel.EnvironmentRightButtonClick);
		}

		/// <summary>
		/// Five title boxes (each with its text) between six lines, on a bar 1500 wide.
		/// </summary>
		class TitleBar
		{
			public RectTransform bar;
			public Text[] texts = new Text[5];
			public GameObject[] boxes = new GameObject[5];
			public GameObject[] lines = new GameObject[6];

			public TitleBar(GameObject parent, string prefix)
			{
				bar = Kit.Rect(prefix + "Bar", parent, 1500f, 100f);
				// Lines and boxes interleave as siblings: Line0, Box0, Line1, Box1 ... Line4,
				// Box4, Line5, so i = 5 adds only the last line.
				for (int i = 0; i < 6; i++)
				{
					lines[i] = Kit.Image(bar.gameObject, prefix + "Line" + i, "TitleLine").gameObject;
					if (i < 5)
					{
						boxes[i] = Kit.Image(bar.gameObject, prefix + "Box" + i, "TitleBox").gameObject;
						texts[i] = Kit.Text(boxes[i], prefix + i);
					}
				}
			}
		}

		static SeasonPanel SeasonPanel(GameObject parent)
		{
			// The panel is full width, 1920 by 800; its fields are filled by hand at the end
			// instead of with Set.
			RectTransform panel = Kit.Rect("SeasonPanel", parent, 1920f, 800f);
			SeasonPanel season = panel.gameObject.AddComponent<SeasonPanel>();

			ScrollRect scroll = Kit.Add<ScrollRect>("Scroll", panel.gameObject);
			// The container starts 700 wide and 0 tall; the vertical layout stacks the tiles with
			// 20 padding and 10 spacing.
			RectTransform buttons = Kit.Rect("LevelButtons", scroll.gameObject, 700f, 0f);
			VerticalLayoutGroup layout = buttons.gameObject.AddComponent<VerticalLayoutGroup>();
			layout.padding = new RectOffset(20, 20, 20, 20);
			layout.spacing = 10f;
			// Only one tile, the template, is built here.
			LevelButton(buttons.gameObject);

			EnvironmentLock environmentLock = Kit.Add<EnvironmentLock>("EnvironmentLock", panel.gameObject);
			// Both lock panels start inactive; EnvironmentLock gets them through its public
			// fields.
			GameObject lockPanel = Kit.Go("LockPanel", environmentLock.gameObject, false);
			Kit.Image(lockPanel, "SeasonLockIcon", "Lock");
			Kit.Text(lockPanel, "SeasonLockText", "Locked: finish the season before");
			GameObject comingSoon = Kit.Go("ComingSoonPanel", environmentLock.gameObject, false);
			environmentLock.comingSoonImage = Kit.Image(comingSoon, "ComingSoonImage");
			Kit.Text(comingSoon, "ComingSoonText", "Coming soon");
			environmentLock.lockPanel = lockPanel;
			environmentLock.comingSoonPanel = comingSoon;

			season.panel = panel;
			season.scrollRect = scroll;
			season.buttonsContainer = buttons;
			season.environmentLock = environmentLock;
			return season;
		}

		/// <summary>
		/// The level tile template: image, name, medal, selection highlight, lock and three
		/// objective rows. The season panel clones it 16 times; a tile is clicked by its level name.
		/// </summary>
		static void LevelButton(GameObject parent)
		{
			// Made with no handler; the tile's LevelSelectButton gets the button through _button.
			Button button = Kit.Button(parent, "LevelButton");
			((RectTransform)button.transform).sizeDelta = new Vector2(600f, 200f);
			GameObject go = button.gameObject;
			Image image = Kit.Image(go, "LevelImage");
			Text levelName = Kit.Text(go, "LevelName");
			Image medal = Kit.Image(go, "Medal");
			Image selection = Kit.Image(go, "Selected", "LevelButtonSelected");
			Image lockImage = Kit.Image(go, "LockIcon", "Lock");
			Image[] objectiveIcons = new Image[3];
			Text[] objectiveTexts = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				objectiveIcons[i] = Kit.Image(go, "ObjectiveIcon" + i);
				objectiveTexts[i] = Kit.Text(go, "Objective" + i);
			}
			go.AddComponent<LevelSelectButton>().Set("_button", button).Set("_image", image).Set("_levelNameText", levelName)
				.Set("_medalImage", medal).Set("_selectionImage", selection).Set("_lockImage", lockImage)
				.Set("_objectiveImage", objectiveIcons).Set("_objectiveText", objectiveTexts);
		}

		/// <summary>
		/// The top menu's two tabs (store, gears) over a background that closes them.
		/// </summary>
		static MultiPanel TopMenu(GameObject canvas, UserData data)
		{
			// The background is a button as well, and a click on it closes the open tab.
			GameObject top = Kit.Go("TopMenu", canvas);
			Button background = Kit.Button(top, "TopMenuBackground");
			Button storeTab = Kit.Button(top, "StoreTab", null, "Store");
			GameObject storeHighlight = Kit.Image(storeTab.gameObject, "StoreTabHighlight", "TabHighlight").gameObject;
			Button gearsTab = Kit.Button(top, "GearsTab", null, "Gears");
			GameObject gearsHighlight = Kit.Image(gearsTab.gameObject, "GearsTabHighlight", "TabHighlight").gameObject;
			GameObject store = StorePanel(top, data);
			GameObject gears = GearsPanel(top);

			MPanel storePanel = new MPanel();
			storePanel.myImage = storeHighlight;
			storePanel.myPanel = store;
			MPanel gearsPanel = new MPanel();
			gearsPanel.myImage = gearsHighlight;
			gearsPanel.myPanel = gears;
			// Added after the panels, so their Start runs before this one hides them.
			MultiPanel multi = top.AddComponent<MultiPanel>()
				.Set("_backgroundImage", background.gameObject).Set("_mPanels", new MPanel[] { storePanel, gearsPanel });
			// Indexes 0 and 1 follow the order of the MPanel array; -1 from the background closes
			// both.
			storeTab.onClick.AddListener(delegate { multi.SetActivePanel(0); });
			gearsTab.onClick.AddListener(delegate { multi.SetActivePanel(1); });
			background.onClick.AddListener(delegate { multi.SetActivePanel(-1); });
			return multi;
		}

		static GameObject StorePanel(GameObject parent, UserData data)
		{
			GameObject store = Kit.Go("StorePanel", parent);

			Button premium = Kit.Button(store, "PremiumButton", null, "Premium mode");
			PremiumModeButton premiumMode = premium.gameObject.AddComponent<PremiumModeButton>()
				.Set("_costText", Kit.Text(premium.gameObject, "PremiumCost"));
			premium.onClick.AddListener(premiumMode.Click);

			// One button per salary bonus entry in the user data; an empty array gives none.
			for (int i = 0; i < data.storePanelData.salaryBonus.Length; i++)
			{
				Button bonus = Kit.Button(store, "SalaryBonus" + i);
				SalaryBonusButton salaryBonus = bonus.gameObject.AddComponent<SalaryBonusButton>()
					.Set("_image", Kit.Image(bonus.gameObject, "BonusImage"))
					.Set("_salaryText", Kit.Text(bonus.gameObject, "BonusSalary"))
					.Set("_costText", Kit.Text(bonus.gameObject, "BonusCost"));
				// A copy per pass, because a lambda capturing i would see its final value, the
				// array length, on every button.
				int buttonId = i;
				bonus.onClick.AddListener(delegate { salaryBonus.Click(buttonId); });
			}

			Button watch = Kit.Button(store, "StoreWatchADButton", null, "Watch AD");
			Text cash = Kit.Text(watch.gameObject, "WatchADCash");
			GameObject lockImage = Kit.Image(watch.gameObject, "WatchADLock", "Lock").gameObject;
			Text timer = Kit.Text(lockImage, "WatchADTimer");
			StoreWatchADButton watchAD = watch.gameObject.AddComponent<StoreWatchADButton>()
				.Set("_cashText", cash).Set("_lockImage", lockImage).Set("_timerText", timer);
			watch.onClick.AddListener(watchAD.Click);

			// The cost label comes first: CharacterSkinButton takes the first Text as its cost.
			for (int i = 0; i < data.skinsData.skins.Length; i++)
			{
				SkinsData.Skin skin = data.skinsData.skins[i];
				// The floored cost is the label: 12500.7 becomes 12500 and shows as "12,500" with
				// the current culture's group separator.
				Button skinButton = Kit.Button(store, "StoreSkinButton" + i, null, Mathf.FloorToInt(skin.cost).ToString("#,0"));
				Kit.Image(skinButton.gameObject, "StoreSkinImage", skin.sprite.name);
				CharacterSkinButton characterSkin = skinButton.gameObject.AddComponent<CharacterSkinButton>();
				int buttonId = i;
				skinButton.onClick.AddListener(delegate { characterSkin.Click(buttonId); });
			}

			// The purchase dialog lives under the store panel, and the StorePanel gets it through
			// _storePurchaseDialog.
			Dialog dialog = NewDialog(store, "PurchaseDialog");
			StorePurchaseDialog purchase = dialog.gameObject.AddComponent<StorePurchaseDialog>()
				.Set("_dialog", dialog)
				.Set("_titleText", Kit.Text(dialog.gameObject, "PurchaseTitle"))
				.Set("_cashImage", Kit.Image(dialog.gameObject, "PurchaseCashImage"))
				.Set("_cashText", Kit.Text(dialog.gameObject, "PurchaseCash"));
			Kit.Button(dialog.gameObject, "PurchaseOKButton", dialog.CloseDialog, "OK");

			// Added last, after the purchase dialog it refers to.
			store.AddComponent<StorePanel>().Set("_storePurchaseDialog", purchase);
			return store;
		}

		/// <summary>
		/// The gears tab: two pages (weapons, skins) that slide with the left/right buttons under
		/// a title bar.
		/// </summary>
		static GameObject GearsPanel(GameObject parent)
		{
			GameObject gears = Kit.Go("GearsPanel", parent);
			SeasonTopPanel topPanel = Kit.Add<SeasonTopPanel>("GearsTitle", gears);
			TitleBar titles = new TitleBar(topPanel.gameObject, "GearsTitle");
			topPanel.Set("_titleBar", titles.bar).Set("_titleTexts", titles.texts)
				.Set("_titleImages", titles.boxes).Set("_titleLineImages", titles.lines).Set("_titles", new string[0]);
			Button left = Kit.Button(gears, "GearsLeftButton", null, "<");
			Button right = Kit.Button(gears, "GearsRightButton", null, ">");

			// Each page is 1920 by 800, full width, and GearsPanel receives them in order weapons,
			// skins.
			RectTransform weaponsPage = Kit.Rect("WeaponsPage", gears, 1920f, 800f);
			RectTransform weaponButtons = Grid("WeaponButtons", weaponsPage.gameObject);
			WeaponButton(weaponButtons.gameObject);
			weaponsPage.gameObject.AddComponent<WeaponPanel>().Set("_weaponButtonsContainer", weaponButtons);

			RectTransform skinsPage = Kit.Rect("SkinsPage", gears, 1920f, 800f);
			RectTransform skinButtons = Grid("SkinButtons", skinsPage.gameObject);
			SkinButton(skinButtons.gameObject);
			skinsPage.gameObject.AddComponent<SkinsPanel>().Set("_skinButtonsContainer", skinButtons);

			GearsPanel panel = gears.AddComponent<GearsPanel>().Set("_leftButton", left).Set("_rightButton", right)
				.Set("_seasonPanels", new RectTransform[] { weaponsPage, skinsPage }).Set("_topPanel", topPanel);
			left.onClick.AddListener(panel.LeftButtonClick);
			right.onClick.AddListener(panel.RightButtonClick);
			return gears;
		}

		static RectTransform Grid(string name, GameObject parent)
		{
			// A 1500 wide container with 20 spacing and 10 padding; like the level list it holds a
			// single template cell.
			RectTransform container = Kit.Rect(name, parent, 1500f, 0f);
			GridLayoutGroup grid = container.gameObject.AddComponent<GridLayoutGroup>();
			grid.constraintCount = 3;
			grid.spacing = new Vector2(20f, 20f);
			grid.padding = new RectOffset(10, 10, 10, 10);
			return container;
		}

		/// <summary>
		/// The weapon cell template, clicked by the weapon's name once cloned.
		/// </summary>
		static void WeaponButton(GameObject parent)
		{
			Button button = Kit.Button(parent, "WeaponButton");
			((RectTransform)button.transform).sizeDelta = new Vector2(300f, 300f);
			GameObject go = button.gameObject;
			// Several parts are passed as GameObjects, the rest as their Image or Text components.
			GameObject selection = Kit.Image(go, "Selected", "WeaponButtonSelected").gameObject;
			Image image = Kit.Image(go, "WeaponImage");
			Text weaponName = Kit.Text(go, "WeaponName");
			Text type = Kit.Text(go, "WeaponType");
			GameObject costIcon = Kit.Image(go, "CostIcon", "Cash").gameObject;
			Text cost = Kit.Text(go, "WeaponCost");
			GameObject lockIcon = Kit.Image(go, "LockIcon", "Lock").gameObject;
			GameObject newIcon = Kit.Image(go, "NewIcon", "New").gameObject;
			GameObject equipped = Kit.Image(go, "EquippedIcon", "Equipped").gameObject;
			Text equippedText = Kit.Text(equipped, "EquippedText");
			GameObject owned = Kit.Text(go, "OwnedText", "Owned").gameObject;
			go.AddComponent<WeaponButton>().Set("_button", button).Set("_selectionImage", selection).Set("_weaponImage", image)
				.Set("_nameText", weaponName).Set("_typeText", type).Set("_costIcon", costIcon).Set("_costText", cost)
				.Set("_lockIcon", lockIcon).Set("_newIcon", newIcon).Set("_equipedIcon", equipped)
				.Set("_equipedText", equippedText).Set("_ownedText", owned);
		}

		/// <summary>
		/// The skin cell template, clicked by the skin's name once cloned.
		/// </summary>
		static void SkinButton(GameObject parent)
		{
			Button button = Kit.Button(parent, "SkinButton");
			((RectTransform)button.transform).sizeDelta = new Vector2(300f, 400f);
			GameObject go = button.gameObject;
			Image selection = Kit.Image(go, "Selected", "SkinButtonSelected");
			Image skinImage = Kit.Image(go, "SkinImage");
			Image characterImage = Kit.Image(go, "CharacterImage");
			Text skinName = Kit.Text(go, "SkinName");
			Kit.Image(go, "StarIcon", "Star");
			Text stars = Kit.Text(go, "StarsRequired");
			Image cashImage = Kit.Image(go, "BuyCashIcon", "Cash");
			Text cost = Kit.Text(go, "BuyCost");
			// The New icon starts inactive; the owned text is passed as a GameObject.
			GameObject newIcon = Kit.Image(go, "NewIcon", "New", false).gameObject;
			GameObject owned = Kit.Text(go, "OwnedText", "Owned").gameObject;
			go.AddComponent<SkinButton>().Set("_selectionImage", selection).Set("_skinImage", skinImage)
				.Set("_characterImage", characterImage).Set("_skinNameText", skinName).Set("_starsRequiredText", stars)
				.Set("_buyCashImage", cashImage).Set("_buyCostText", cost).Set("_newIcon", newIcon).Set("_ownedIcon", owned);
		}

		/// <summary>
		/// The label showing the selected level; it drops in while no top-menu tab is open.
		/// </summary>
		static void LevelLabel(GameObject canvas, MultiPanel topMenu)
		{
			// A 600 by 100 rect; SmallLevelImage gets both the rect and the top menu to follow.
			RectTransform label = Kit.Rect("LevelLabel", canvas, 600f, 100f);
			Text text = Kit.Text(label.gameObject, "LevelLabelText");
			label.gameObject.AddComponent<SmallLevelImage>().Set("_topMenuMultiPanel", topMenu)
				.Set("_levelText", text).Set("_rectTransform", label);
		}

		/// <summary>
		/// The options button and its dropdown: quality toggles and the cheats button.
		/// </summary>
		static void OptionsDropdown(GameObject canvas, GameObject cheatsCanvas)
		{
			Button button = Kit.Button(canvas, "OptionsButton", null, "Options");
			GameObject notification = Kit.Image(button.gameObject, "NotificationIcon", "Notification", false).gameObject;
			// The dropdown is a sibling of the button on the canvas, and MenuOptionsButton gets it
			// through _optionDropdownTransform.
			RectTransform dropdown = Kit.Rect("OptionsDropdown", canvas, 400f, 300f);

			QualityLevelOption quality = Kit.Add<QualityLevelOption>("QualityOption", dropdown.gameObject);
			Kit.Text(quality.gameObject, "QualityLabel", "Quality");
			ToggleGroup group = quality.gameObject.AddComponent<ToggleGroup>();
			string[] names = { "Low", "Medium", "High" };
			Toggle[] toggles = new Toggle[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				// Toggle i stands for quality level i + 2 (the script's own mapping).
				int level = i + 2;
				// Only a toggle switching on calls the script, so one turning off in the group
				// does not; "High" at i = 2 sets level 4.
				toggles[i] = Kit.Toggle(quality.gameObject, "Quality" + names[i], delegate (bool on) { if (on) quality.SetQualityLevel(level); }, names[i]);
				toggles[i].group = group;
			}
			quality.Set("_qualityLevelToggle", toggles);

			// Every click instantiates a new copy of the cheats prefab.
			Kit.Button(dropdown.gameObject, "CheatsButton", delegate { UnityEngine.Object.Instantiate(cheatsCanvas); }, "Cheats");

			MenuOptionsButton options = button.gameObject.AddComponent<MenuOptionsButton>()
				.Set("_optionDropdownTransform", dropdown).Set("_notificationIcon", notification);
			button.onClick.AddListener(options.Click);
		}

		/// <summary>
		/// The cheats canvas prefab, which the options' and the pause panel's cheats buttons
		/// instantiate. A code goes to its ApplyCheat (the code field's submit); Close removes it.
		/// </summary>
		internal static GameObject CheatsCanvas()
		{
			// A prefab like the loading screen; Close is the CheatsCanvas method on this same
			// root.
			GameObject root = Kit.Prefab("CheatsCanvas");
			root.AddComponent<Canvas>();
			CheatsCanvas cheats = root.AddComponent<CheatsCanvas>();
			Kit.Text(root, "CheatsHint", "Enter a cheat code");
			Kit.Button(root, "CloseCheatsButton", cheats.Close, "Close");
			return root;
		}

		#endregion
	}
}

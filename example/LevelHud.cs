using CommandoX;
using CoverShooter;
using DortaTix;
using TouchControls;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// A level's HUD canvas (running HUD, bottom popup, pause, revive and game-over panels, popup
	/// texts, fills, map, sticks) and its tutorial canvas. Object names are what a player clicks:
	/// PauseButton, ResumeButton, RestartButton, MenuButton, NextButton, WatchADButton,
	/// NoThanksButton, CrouchButton, SprintButton, CameraButton, HealthPackButton,
	/// BottomPopupButton, Camera*Button, CameraToggle*, Gun1Button..Gun6Button and CheatsButton (in the
	/// pause panel).
	/// </summary>
	sealed class LevelHud
	{
		/// <summary>
		/// GunPicks makes one button per name and reads w.Guns[i] for each one. The level world
		/// must therefore hold at least six guns, in this order.
		/// </summary>
		public static readonly string[] GunNames = { "Pistol", "Rifle", "Shotgun", "Sniper", "Minigun", "Launcher" };

		public RectTransform ObjectivePanel;
		public RectTransform CrouchButton;
		public GameObject MovementJoystick;
		public GameObject AimJoystick;
		public GameObject MovementAnimation;
		public GameObject AimAnimation;
		public GameObject CrouchAnimation;
		public HUDFilledImage DoorFill;
		public HUDFilledImage MissionFill;

		/// <summary>
		/// Builds two root objects, the HUD canvas and the tutorial canvas. It returns the parts
		/// that other code moves or shows.
		/// </summary>
		public static LevelHud Build(LevelWorld w, string map)
		{
			LevelHud h = new LevelHud();
			GameObject canvas = Kit.Go("HUD");
			canvas.AddComponent<Canvas>();
			HUDGeneralFunctions hud = canvas.AddComponent<HUDGeneralFunctions>();
			GameStateUI state = canvas.AddComponent<GameStateUI>();
			canvas.AddComponent<GUIManager>();

			RunningPanel running = Kit.Rect("RunningPanel", canvas, 1280f, 720f).gameObject.AddComponent<RunningPanel>();
			GameObject panel = Kit.Rect("HUDPanel", running.gameObject, 1280f, 720f).gameObject;
			GameObject dialogPanel = Kit.Rect("DialogPanel", running.gameObject, 1280f, 720f, false).gameObject;
			running.Set("_hudPanel", panel).Set("_dialogPanel", dialogPanel);
			// Must run before the hud.Set chain below, because it fills the salary field that the
			// chain hands over.
			h.Running(w, panel, hud, map);

			Image popup = Kit.Image(dialogPanel, "BottomPopupText", "BottomPopup", false);
			BottomPopupText bottomPopup = popup.gameObject.AddComponent<BottomPopupText>().Set("_text", Kit.Text(popup.gameObject, "BottomPopupMessage"));
			Kit.Button(popup.gameObject, "BottomPopupButton", hud.HideBottomPopupText, "Continue");

			// The click test scene shares this builder, with its own camera.
			PopUpTexts(canvas, w.Camera);

			Dialog pause = Panel(canvas, "PausePanel", "PAUSED");
			Kit.Button(pause.gameObject, "ResumeButton", hud.ResumeGame, "Resume");
			Kit.Button(pause.gameObject, "RestartButton", hud.RestartLevel, "Restart");
			Kit.Button(pause.gameObject, "MenuButton", hud.LoadMenu, "Menu");
			// The prefab is built once per HUD. Each Cheats click instantiates a new copy of it.
			GameObject cheats = MenuScenes.CheatsCanvas();
			Kit.Button(pause.gameObject, "CheatsButton", delegate { UnityEngine.Object.Instantiate(cheats); }, "Cheats");
			// AmmoBars runs first because its gun data goes to GunPicks. The two bars sit on the
			// running HUD, while the six gun buttons sit in the pause panel.
			GunPicks(w, pause.gameObject, AmmoBars(panel));

			Dialog revive = Panel(canvas, "GameoverADPanel", "Watch an AD to revive?");
			Kit.Button(revive.gameObject, "WatchADButton", hud.GameoverADDialogWatchAD, "Watch AD");
			Kit.Button(revive.gameObject, "NoThanksButton", hud.GameoverADDialogClose, "No thanks");

			GameObject gameover = Kit.Rect("GameoverPanel", canvas, 1280f, 720f, false).gameObject;
			Image black = Kit.Image(gameover, "GameoverBlack");
			Image background = Kit.Image(gameover, "GameoverBackground");
			GameObject content = Kit.Rect("GameoverContent", gameover, 900f, 600f).gameObject;
			Text title = Kit.Text(content, "GameoverTitle");
			Image[] icons = Kit.Images(content, "GameoverObjectiveIcon", 3);
			Text[] texts = Kit.Texts(content, "GameoverObjectiveText", 3);
			Image badge = Kit.Image(content, "Badge");
			Kit.Button(content, "NextButton", hud.ContinueToNextLevel, "Next");
			Kit.Button(content, "RestartButton", hud.RestartLevel, "Restart");
			Kit.Button(content, "MenuButton", hud.LoadMenu, "Menu");
			gameover.AddComponent<GameoverScreenFade>().Set("_bgBlackImage", black).Set("_bgImage", background).Set("_contentPanel", content);

			// Set names the script's fields by string, so a renamed field is not caught at compile
			// time. The same applies to every Set chain here.
			hud.Set("_salaryText", h.salary).Set("_objectivesText", texts).Set("_objectivesImage", icons).Set("_badgeImage", badge)
				.Set("_runningPanel", running).Set("_bottomPopupText", bottomPopup).Set("_gameoverTitleText", title)
				.Set("_gameoverBGImage", background).Set("_missionPassBGSprite", Kit.Sprite("MissionPassed"))
				.Set("_missionFailBGSprite", Kit.Sprite("MissionFailed")).Set("_loadingPrefab", MenuScenes.LoadingPrefab());
			// The state gets the running panel's GameObject, while the hud above gets the
			// RunningPanel component.
			state.Set("_runningPanel", running.gameObject).Set("_pausePanel", pause).Set("_gameoverADPanel", revive).Set("_gameoverPanel", gameover);

			GameObject tutorial = Kit.Go("TutorialCanvas");
			tutorial.AddComponent<Canvas>();
			RectTransform mask = Kit.Rect("ReverseMask", tutorial, 200f, 200f, false);
			ReverseMask reverseMask = mask.gameObject.AddComponent<ReverseMask>().Set("_rectTransform", mask)
				.Set("_originalParentTransform", tutorial.transform).Set("_image", mask.gameObject.AddComponent<Image>())
				.Set("_maskImages", Kit.Images(mask.gameObject, "MaskShade", 4));
			tutorial.AddComponent<TutorialCanvas>().Set("_reverseMask", reverseMask);
			return h;
		}

		/// <summary>
		/// Assigned in Running and read in Build.
		/// </summary>
		Text salary;

		/// <summary>
		/// The running HUD: pause, salary, level time, objectives, timer, health, the action and
		/// camera buttons, health pack, sticks, map, fills and enemy bars. It also sets the input
		/// controller's panels.
		/// </summary>
		void Running(LevelWorld w, GameObject panel, HUDGeneralFunctions hud, string map)
		{
			Kit.Button(panel, "PauseButton", hud.PauseGame, "II");
			salary = Kit.Text(panel, "SalaryText");
			Text time = Kit.Text(panel, "LevelTime");
			time.gameObject.AddComponent<HUDLevelTime>().Set("_timeText", time);

			ObjectivePanel = Kit.Rect("ObjectivePanel", panel, 400f, 150f);
			ObjectivePanel.gameObject.AddComponent<HUDObjectivePanel>().Set("_panelTransform", ObjectivePanel)
				.Set("_objectivesImage", Kit.Images(ObjectivePanel.gameObject, "ObjectiveIcon", 3))
				.Set("_objectivesText", Kit.Texts(ObjectivePanel.gameObject, "ObjectiveText", 3));
			Text timer = Kit.Text(panel, "Timer");
			timer.gameObject.AddComponent<HUDTimer>().Set("_timerText", timer);

			RectTransform bar = Kit.Rect("HealthBar", panel, 300f, 40f);
			Image overlay = Kit.Image(panel, "LowHealthOverlay", "LowHealthRed");
			bar.gameObject.AddComponent<HealthBar>().Set("_healthImageFill", Kit.Image(bar.gameObject, "HealthFill", "HealthBarFill"))
				.Set("_lowHealthRedOverlay", overlay);

			Button crouch = Kit.Button(panel, "CrouchButton");
			// The type is qualified because inside this class, CrouchButton names the field above.
			crouch.onClick.AddListener(crouch.gameObject.AddComponent<CommandoX.CrouchButton>()
				.Set("_nonSelectedSprite", Kit.Sprite("Crouch")).Set("_selectedSprite", Kit.Sprite("CrouchSelected")).Click);
			CrouchButton = crouch.transform as RectTransform;
			Button sprint = Kit.Button(panel, "SprintButton");
			sprint.onClick.AddListener(sprint.gameObject.AddComponent<SprintButton>()
				.Set("_nonSelectedSprite", Kit.Sprite("Sprint")).Set("_selectedSprite", Kit.Sprite("SprintSelected")).Click);
			Button camera = Kit.Button(panel, "CameraButton");
			camera.onClick.AddListener(camera.gameObject.AddComponent<CameraButton>().Click);
			CameraButtons(panel);

			Button pack = Kit.Button(panel, "HealthPackButton");
			pack.onClick.AddListener(pack.gameObject.AddComponent<HealthPack>()
				.Set("_emptyPackObject", Kit.Image(pack.gameObject, "HealthPackEmpty", "HealthPackEmpty").gameObject)
				.Set("_filledPackObject", Kit.Image(pack.gameObject, "HealthPackFilled", "HealthPackFilled").gameObject)
				.Set("_filledPackGlowObject", Kit.Image(pack.gameObject, "HealthPackGlow", "HealthPackGlow", false).gameObject).ClickButton);

			// The touch sticks sit at the bottom corners, the camera's swipe area between and above them.
			GameObject movement = Kit.Rect("MovementAxesPanel", panel, 400f, 400f).gameObject;
			// With 400-wide panels on a 1280-wide HUD, a panel centered 200 from each side fills a
			// corner. The aim panel's x is 1280 - 200 = 1080.
			movement.transform.localPosition = new Vector3(200f, 200f, 0f);
			MovementJoystick = Joystick<Virtual_Joystick_L>(movement, "MovementJoystick");
			// Movement gets only the stick vector; the held flag is dropped. Aim below receives
			// both.
			MovementJoystick.AddComponent<TouchStick>().onStick.AddListener(delegate (Vector2 stick, bool held) { w.Input.ProvideMovementInput(stick); });
			MovementAnimation = Kit.Image(movement, "MovementJoystickAnimation", "HandDrag", false).gameObject;
			GameObject aim = Kit.Rect("AimAxesPanel", panel, 400f, 400f).gameObject;
			aim.transform.localPosition = new Vector3(1080f, 200f, 0f);
			AimJoystick = Joystick<Virtual_Joystick_R>(aim, "AimJoystick");
			AimJoystick.AddComponent<TouchStick>().onStick.AddListener(w.Input.ProvideAimInput);
			RectTransform swipe = Kit.Rect("SwipeArea", aim, 480f, 400f);
			// The swipe area is a child of the aim panel, so the offset is relative to the aim
			// panel. With x = 1080 - 440 = 640, it is centered on the 1280 width and raised by
			// 260.
			swipe.anchoredPosition = new Vector2(-440f, 260f);
			swipe.gameObject.AddComponent<TouchSwipe>().onSwipe.AddListener(w.Input.ProvideSwipeInput);
			AimAnimation = Kit.Image(aim, "AimJoystickAnimation", "HandDrag", false).gameObject;
			CrouchAnimation = Kit.Image(panel, "CrouchAnimation", "HandTap", false).gameObject;
			GameObject blocker = Kit.Image(panel, "RunningHUDRaycastBlocker", null, false).gameObject;
			w.Input.Set("_movementAxesPanel", movement)
				.Set("_aimAxesPanel", aim).Set("_runningHUDRaycastBlocker", blocker);

			RectTransform frame = Kit.Rect("Map", panel, 310f, 310f);
			Image mapImage = Kit.Image(frame.gameObject, "MapImage", map);
			// The map image is far larger than its 310 frame. The Map script moves it under the
			// arrow.
			mapImage.rectTransform.sizeDelta = new Vector2(2000f, 2000f);
			frame.gameObject.AddComponent<Map>().Set("_mapImage", mapImage.transform)
				.Set("_enemyBlipPrefab", Kit.Image(mapImage.gameObject, "EnemyBlip", "EnemyBlip").gameObject)
				.Set("_playerArrow", Kit.Image(frame.gameObject, "PlayerArrow", "PlayerArrow").transform)
				.Set("_checkpointBlip", Kit.Image(mapImage.gameObject, "CheckpointPointer", "CheckpointPointer").transform);

			DoorFill = FilledImage(Kit.Go("DoorFill", panel));
			MissionFill = FilledImage(Kit.Go("MissionFill", panel));
			// The enemy bar prefab gets a PoolObject so Pool can reuse it. The pool is capped at
			// 5, so at most 5 bars are in use at once.
			GameObject enemyBar = FilledImage(Kit.Prefab("EnemyHealthBar")).gameObject;
			enemyBar.AddComponent<PoolObject>();
			Kit.Add<EnemyHealthBarManager>("EnemyHealthBars", panel).Set("_enemyHealthBarPool", Pool(enemyBar, 5));
		}

		/// <summary>
		/// Four buttons for the camera styles (CameraTestButton ids 0..3) and two toggles in a
		/// group (near: style 0, far: style 2).
		/// </summary>
		static void CameraButtons(GameObject panel)
		{
			CameraTestButton test = Kit.Add<CameraTestButton>("CameraTestButtons", panel);
			string[] names = { "CameraDefaultButton", "CameraFollowButton", "CameraFollow2Button", "CameraTopDownButton" };
			for (int i = 0; i < names.Length; i++)
			{
				// For-loop variables are shared across iterations. Without this copy, every button
				// would pass the final value, 4.
				int id = i;
				Kit.Button(test.gameObject, names[i], delegate { test.Click(id); });
			}

			CameraToggleGroup toggles = Kit.Add<CameraToggleGroup>("CameraToggles", panel);
			ToggleGroup group = toggles.gameObject.AddComponent<ToggleGroup>();
			Toggle near = Kit.Toggle(toggles.gameObject, "CameraToggleNear", null, "Near");
			Toggle far = Kit.Toggle(toggles.gameObject, "CameraToggleFar", null, "Far");
			// Near starts on, before either toggle joins the group, so the group begins with
			// exactly one toggle on.
			near.isOn = true;
			near.group = group;
			far.group = group;
			near.onValueChanged.AddListener(delegate { toggles.OnToggleChange(); });
			far.onValueChanged.AddListener(delegate { toggles.OnToggleChange(); });
			// The order matters: near (style 0) comes before far (style 2).
			toggles.Set("_toggles", new Toggle[] { near, far });
		}

		/// <summary>
		/// The HUD's two ammo bars (tagged "Main Gun" and "Secondary Gun") that LoadData fills from
		/// the shared gun data.
		/// </summary>
		static SOScript AmmoBars(GameObject panel)
		{
			SOScript gunData = ScriptableObject.CreateInstance<SOScript>();
			gunData.name = "Gun Data";
			GameObject bars = Kit.Rect("AmmoBars", panel, 300f, 100f).gameObject;
			gunData.ammoBar1 = AmmoBar(bars, "MainGunBar", "Main Gun");
			gunData.ammoBar2 = AmmoBar(bars, "SecondaryGunBar", "Secondary Gun");
			bars.AddComponent<LoadData>().Set("so", gunData);
			return gunData;
		}

		/// <summary>
		/// Gun1Button..Gun6Button: each holds its gun's AmmoBar (tagged Gun1..Gun6) and asks SaveData
		/// to keep it (SendMessage "Save_GunN", as the editor wires it).
		/// </summary>
		static void GunPicks(LevelWorld w, GameObject parent, SOScript gunData)
		{
			GameObject picks = Kit.Rect("GunPicks", parent, 600f, 100f).gameObject;
			SaveData save = picks.AddComponent<SaveData>().Set("so", gunData);
			for (int i = 0; i < GunNames.Length; i++)
			{
				// Built outside the delegate, so each button sends its own "Save_GunN", from
				// "Save_Gun1" to "Save_Gun6".
				string message = "Save_Gun" + (i + 1);
				Button button = Kit.Button(picks, "Gun" + (i + 1) + "Button", delegate { save.gameObject.SendMessage(message); });
				// With a null name, the bar goes on the button itself and takes the tag "Gun1" to
				// "Gun6".
				AmmoBar bar = AmmoBar(button.gameObject, null, "Gun" + (i + 1));
				bar.Target = w.Guns[i];
				bar.Motor = w.Player.GetComponent<CharacterMotor>();
				bar.Name.text = GunNames[i];
			}
		}

		/// <summary>
		/// An AmmoBar with its background, fill, icon and name (on go itself when name is null).
		/// </summary>
		static AmmoBar AmmoBar(GameObject parent, string name, string tag)
		{
			GameObject go = name == null ? parent : Kit.Rect(name, parent, 300f, 40f).gameObject;
			// Unity rejects a tag missing from the project's tag list. "Main Gun", "Secondary Gun"
			// and "Gun1" to "Gun6" must all be defined.
			go.tag = tag;
			AmmoBar bar = go.AddComponent<AmmoBar>();
			bar.BackgroundRect = Kit.Image(go, "Background", "AmmoBackground").rectTransform;
			bar.FillRect = Kit.Image(go, "Fill", "AmmoFill").rectTransform;
			bar.Icon = Kit.Image(go, "Icon", "AmmoIcon").rectTransform;
			bar.Name = Kit.Text(go, "Name");
			bar.ActiveColor = Color.white;
			bar.InactiveColor = Color.gray;
			return bar;
		}

		/// <summary>
		/// A stick background (200 wide) with its knob as first child.
		/// </summary>
		static GameObject Joystick<T>(GameObject parent, string name) where T : Component
		{
			Image background = Kit.Image(parent, name, "JoystickBackground");
			background.rectTransform.sizeDelta = new Vector2(200f, 200f);
			Kit.Image(background.gameObject, "Knob", "JoystickKnob");
			background.gameObject.AddComponent<T>();
			return background.gameObject;
		}

		/// <summary>
		/// A bar that follows a world object on screen, with its fill as child.
		/// </summary>
		static HUDFilledImage FilledImage(GameObject go)
		{
			go.AddComponent<Image>().sprite = Kit.Sprite("BarBackground");
			return go.AddComponent<HUDFilledImage>().Set("_fillImage", Kit.Image(go, "Fill", "BarFill"));
		}

		/// <summary>
		/// The popup texts' panel over camera's view, with a pool of 5 texts.
		/// </summary>
		internal static void PopUpTexts(GameObject canvas, Camera camera)
		{
			GameObject popupText = Kit.Prefab("PopUpText");
			popupText.AddComponent<PopUpText>();
			popupText.AddComponent<PoolObject>();
			Kit.Add<PopUpTextPanel>("PopUpTextPanel", canvas).Set("_mainCamera", camera).Set("_popupTextPool", Pool(popupText, 5));
		}

		static Pool Pool(GameObject prefab, int size)
		{
			return new Pool().Set("_poolObjectPrefab", prefab).Set("_maxPoolObjects", size);
		}

		/// <summary>
		/// An inactive dialog panel with a title; it opens and closes at once (no animations).
		/// </summary>
		static Dialog Panel(GameObject parent, string name, string title)
		{
			RectTransform rect = Kit.Rect(name, parent, 800f, 500f, false);
			// The title is named after the panel, e.g. "PausePanel" gives "PauseTitle" and
			// "GameoverADPanel" gives "GameoverADTitle".
			Kit.Text(rect.gameObject, name.Replace("Panel", "Title"), title);
			return rect.gameObject.AddComponent<Dialog>();
		}
	}
}

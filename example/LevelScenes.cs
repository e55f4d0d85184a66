using System.Collections.Generic;
using CommandoX;
using CoverShooter;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Example
{
	/// <summary>
	/// The level scenes. One generic builder makes what every level holds (managers, injection
	/// context, player, camera, input, level, HUD, enemies, door, cash box, barrels, checkpoints,
	/// map capture) from a small layout; each level adds its objectives, "Training" its tutorial.
	/// The player starts at the origin facing +Z, and everything to play lies along +Z: walking
	/// runs 4 m/s, so "hold axis Vertical 1" for 3 s reaches z = 12.
	/// </summary>
	public static class LevelScenes
	{
		/// <summary>
		/// Layer of the characters (player, enemies): the barrels hurt what is on it.
		/// </summary>
		public const int CharacterLayer = 8;

		/// <summary>
		/// Objectives 0 and 1 of a city level; objective 2 is always the time limit.
		/// </summary>
		enum Goal { Kill, Reach, CashBox, Barrels }

		public static void Register()
		{
			EngineHost.RegisterScene("Training", LevelTraining.Build);
			EngineHost.RegisterScene("City1", () => City("MapCity1", 2, Goal.Kill, Goal.CashBox, 300f));
			EngineHost.RegisterScene("City1b", City1b);
			EngineHost.RegisterScene("City2", () => City("MapCity2", 2, Goal.Reach, Goal.Barrels, 240f));
			EngineHost.RegisterScene("Desert1", () => City("MapDesert1", 3, Goal.Reach, Goal.Kill, 360f));
			EngineHost.RegisterScene("Arctic1", () => City("MapArctic1", 3, Goal.Reach, Goal.Kill, 360f));
		}

		#region City levels

		/// <summary>
		/// Everything lies on the path (x = 0) and is shot straight ahead: the barrel at z = 14
		/// (a second at z = 18), reach point z = 20, enemies at z = 24, 50 (and 58), the door
		/// trigger z 28..35 before the gate at z = 36, reach point z = 40, the cash box z = 44, the
		/// extraction zone z 63..69 (stand 3 s to pass). A shot passes a dead enemy once the player
		/// has walked past it. Shooting the barrel from closer than 6 m kills the player.
		/// </summary>
		static void City(string map, int enemies, Goal first, Goal second, float timeLimit)
		{
			LevelLayout layout = new LevelLayout();
			layout.Map = map;
			layout.Enemies = new Vector3[] { new Vector3(0f, 0f, 24f), new Vector3(0f, 0f, 50f), new Vector3(0f, 0f, 58f) };
			System.Array.Resize(ref layout.Enemies, enemies);
			layout.Checkpoints = new float[] { 14f, 24f, 32f, 44f, 56f, 66f };
			layout.DoorZ = 36f;
			layout.CashBox = new Vector3(0f, 0f, 44f);
			layout.Barrels = first == Goal.Barrels || second == Goal.Barrels
				? new Vector3[] { new Vector3(0f, 0f, 14f), new Vector3(0f, 0f, 18f) }
				: new Vector3[] { new Vector3(0f, 0f, 14f) };
			LevelWorld w = Build(layout);

			GameObject objectives = Kit.Go("Objectives");
			Objective(w, objectives, 0, first);
			Objective(w, objectives, 1, second);
			Kit.Add<TimeBasedObjective>("TimeObjective", objectives).Set("_objectiveId", 2).Set("_time", timeLimit);

			UnityEvent pass = new UnityEvent();
			pass.AddListener(w.Level.PassMission);
			Trigger<MissionFilledImageTrigger>("ExtractionZone", null, new Vector3(0f, 1f, 66f), new Vector3(6f, 4f, 6f))
				.Set("_completionTime", 3f).Set("event_OnComplete", pass);
		}

		static void Objective(LevelWorld w, GameObject parent, int id, Goal goal)
		{
			switch (goal)
			{
				case Goal.Kill:
					Kill("KillObjective", parent, id, w.EnemyHealth.ToArray());
					break;
				case Goal.Barrels:
					Kill("BarrelsObjective", parent, id, w.Barrels.ToArray());
					break;
				case Goal.CashBox:
					GameObject cash = Kit.Add<TriggerBasedObjective>("CashBoxObjective", parent).Set("_objectiveId", id).gameObject;
					Trigger<MissionTrigger>("CashBoxPoint", cash, w.CashBox.transform.position, new Vector3(4f, 4f, 4f));
					break;
				default:
					GameObject reach = Kit.Add<TriggerBasedObjective>("ReachObjective", parent).Set("_objectiveId", id).gameObject;
					Trigger<MissionTrigger>("ReachPoint1", reach, new Vector3(0f, 1f, 20f), new Vector3(8f, 4f, 2f));
					Trigger<MissionTrigger>("ReachPoint2", reach, new Vector3(0f, 1f, 40f), new Vector3(8f, 4f, 4f)).Set("_triggerStayTime", 0.5f);
					break;
			}
		}

		internal static TargetKillObjective Kill(string name, GameObject parent, int id, CharacterHealth[] targets)
		{
			return Kit.Add<TargetKillObjective>(name, parent).Set("_objectiveId", id).Set("_targets", targets).Set("_kills", targets.Length);
		}

		/// <summary>
		/// Downtown's second scene, loaded additively: a cash box on the path (z = 56) and a lone
		/// enemy (not under the enemy holder) beyond the extraction zone (z = 74).
		/// </summary>
		static void City1b()
		{
			GameObject root = Kit.Go("City1bContent");
			CashBox("ExtraCashBox", root, new Vector3(0f, 0f, 56f), 250f);
			Enemy("ExtraEnemy", root, new Vector3(0f, 0f, 74f), 50f);
		}

		#endregion

		#region The generic level

		/// <summary>
		/// Builds what every level scene holds. Awake order follows creation: the managers, the
		/// injection context, then the rest.
		/// </summary>
		internal static LevelWorld Build(LevelLayout layout)
		{
			LevelWorld w = new LevelWorld();
			w.Skins = MenuScenes.Managers().userData.skinsData.skins.Length;

			GameObject context = Kit.Go("SceneContext");
			SceneContext sceneContext = context.AddComponent<SceneContext>();
			LevelInstaller installer = context.AddComponent<LevelInstaller>();
			sceneContext.Installers.Add(installer);

			w.Level = Kit.Add<Level>("Level");
			GameManager gameManager = Kit.Add<GameManager>("GameManager");
			Player(w);
			gameManager.Set("_playerHealth", w.PlayerHealth);

			// The camera rests behind and above the player, looking ahead (+Z).
			w.Camera = Kit.Add<Camera>("MainCamera");
			w.Camera.tag = "MainCamera";
			w.Camera.fieldOfView = 50f;
			w.Camera.transform.position = new Vector3(0f, 8.3f, -6.7f);
			w.Camera.transform.forward = new Vector3(0f, 2f, 1f) - w.Camera.transform.position;
			CameraController cameraController = w.Camera.gameObject.AddComponent<CameraController>();
			CameraManager cameraManager = Kit.Add<CameraManager>("CameraManager");
			w.Input = Kit.Add<InputController>("InputController");

			Transform checkpoints = Kit.Go("Checkpoints").transform;
			for (int i = 0; i < layout.Checkpoints.Length; i++)
				Kit.Go("Checkpoint" + (i + 1), checkpoints).transform.position = new Vector3(0f, 0f, layout.Checkpoints[i]);

			GameObject markers = Kit.Go("MinimapMarkers");
			markers.transform.position = new Vector3(0f, 50f, 0f);
			Marker("PlayerMarker", markers, w.Player, w.PlayerHealth, false);

			Transform enemies = Kit.Add<EnemyHolder>("EnemyHolder").transform;
			for (int i = 0; i < layout.Enemies.Length; i++)
			{
				CharacterHealth enemy = Enemy("Enemy" + (i + 1), enemies.gameObject, layout.Enemies[i], 50f);
				w.EnemyHealth.Add(enemy);
				Marker("Enemy" + (i + 1) + "Marker", markers, enemy.gameObject, enemy, true);
			}

			w.Hud = LevelHud.Build(w, layout.Map);
			Door(w, layout.DoorZ, layout.DoorAutoClose);
			w.CashBox = CashBox("CashBox", null, layout.CashBox, 100f);
			GameObject barrelWreck = Kit.Prefab("BarrelWreck");
			GameObject explosion = Kit.Prefab("Explosion");
			for (int i = 0; i < layout.Barrels.Length; i++)
				w.Barrels.Add(Barrel(i == 0 ? "Barrel" : "Barrel" + (i + 1), layout.Barrels[i], barrelWreck, explosion));
			Kit.Add<MissionFilledImageManager>("MissionFilledImageManager").Set("_hUDFilledImage", w.Hud.MissionFill);

			MenuScenes.DialogCanvas();

			// A cheat: M hides the camera and canvases for a frame and writes a map screenshot.
			Camera capture = Kit.Add<Camera>("MapCaptureCamera");
			capture.orthographic = true;
			capture.orthographicSize = 60f;
			capture.transform.position = new Vector3(0f, 100f, 30f);
			capture.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			MapCapture mapCapture = capture.gameObject.AddComponent<MapCapture>();
			mapCapture.captureKeyCode = KeyCode.M;

			installer.Set("_cameraController", cameraController).Set("_cameraManager", cameraManager)
				.Set("_inputController", w.Input).Set("_playerController", w.Player.GetComponent<MobileController>())
				.Set("_playerHealth", w.PlayerHealth).Set("_camera", w.Camera)
				.Set("_enemiesContainer", enemies).Set("_checkpointsContainer", checkpoints);
			return w;
		}

		/// <summary>
		/// The player: health, motor with a gun (and its laser sight), mobile controller, body box,
		/// skin renderers, aim target, and the six guns the pause menu's picks describe.
		/// </summary>
		static void Player(LevelWorld w)
		{
			w.Player = Kit.Go("Player");
			w.Player.tag = "Player";
			w.Player.layer = CharacterLayer;
			w.PlayerHealth = w.Player.AddComponent<CharacterHealth>();
			CharacterMotor motor = w.Player.AddComponent<CharacterMotor>();
			w.Player.AddComponent<MobileController>();
			Body(w.Player, new Vector3(0.8f, 2f, 0.8f));
			w.Player.AddComponent<CharacterAimTarget>();

			Renderer body = Kit.Add<SkinnedMeshRenderer>("Body", w.Player);
			Renderer head = Kit.Add<MeshRenderer>("Head", w.Player);
			w.Player.AddComponent<CharacterSkin>()
				.Set("_bodyMatRenderers", new Renderer[] { body }).Set("_bodyHeadMatRenderers", new Renderer[] { head })
				.Set("_bodyMats", Materials("Body", w.Skins)).Set("_bodyHeadMats", Materials("Head", w.Skins));

			// Four shots kill an enemy in under 0.4 s.
			motor.Gun = Kit.Add<Gun>("Gun", w.Player);
			motor.Gun.Damage = 25f;
			motor.Gun.Rate = 8f;
			motor.Gun.transform.localPosition = new Vector3(0.3f, 1f, 0.4f);
			LineRenderer line = Kit.Add<LineRenderer>("Lazer", motor.Gun.gameObject);
			line.enabled = false;
			line.gameObject.AddComponent<Lazer>().Set("_lineRenderer", line).Set("_characterMotor", motor).Set("_characterHealth", w.PlayerHealth);

			GameObject weapons = Kit.Go("Weapons", w.Player, false);
			w.Guns = new Gun[LevelHud.GunNames.Length];
			for (int i = 0; i < w.Guns.Length; i++)
			{
				w.Guns[i] = Kit.Add<Gun>(LevelHud.GunNames[i], weapons);
				w.Guns[i].Damage = 10f + 10f * i;
			}
		}

		static Material[] Materials(string part, int count)
		{
			Material[] materials = new Material[count];
			for (int i = 0; i < count; i++)
				materials[i] = new Material("Skin" + i + part);
			return materials;
		}

		/// <summary>
		/// A character's solid box, from the feet (the pivot) up.
		/// </summary>
		static void Body(GameObject go, Vector3 size)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(0f, size.y * 0.5f, 0f);
			box.size = size;
		}

		/// <summary>
		/// A trigger box centred at position; T is the script that listens to it.
		/// </summary>
		internal static T Trigger<T>(string name, GameObject parent, Vector3 position, Vector3 size) where T : Component
		{
			GameObject go = Kit.Go(name, parent);
			go.transform.position = position;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = size;
			return go.AddComponent<T>();
		}

		/// <summary>
		/// A shootable thing with health and a solid box (a training target, a barrel).
		/// </summary>
		internal static CharacterHealth Target(string name, GameObject parent, Vector3 position, Vector3 size, float health)
		{
			GameObject go = Kit.Go(name, parent);
			go.transform.position = position;
			Body(go, size);
			CharacterHealth target = go.AddComponent<CharacterHealth>();
			target.MaxHealth = health;
			target.Health = health;
			return target;
		}

		/// <summary>
		/// An enemy: health, sight, body box, aim target, and its cash box, hidden until it dies.
		/// </summary>
		internal static CharacterHealth Enemy(string name, GameObject parent, Vector3 position, float cash)
		{
			CharacterHealth enemy = Target(name, parent, position, new Vector3(1f, 2f, 1f), 100f);
			enemy.gameObject.layer = CharacterLayer;
			enemy.gameObject.AddComponent<AISight>();
			enemy.gameObject.AddComponent<CharacterAimTarget>();
			CashTrigger drop = CashBox(name + "Cash", enemy.gameObject, position, cash);
			enemy.gameObject.AddComponent<EnemyCash>().Set("_cashTrigger", drop);
			return enemy;
		}

		/// <summary>
		/// A cash box: a 4 m trigger box (walk into it to collect) with its glow.
		/// </summary>
		internal static CashTrigger CashBox(string name, GameObject parent, Vector3 position, float cash)
		{
			CashTrigger box = Trigger<CashTrigger>(name, parent, position + Vector3.up, new Vector3(4f, 4f, 4f));
			box.cash = cash;
			box.cashBoxGlow = Kit.Go("Glow", box.gameObject);
			return box;
		}

		/// <summary>
		/// A barrel (30 health): shot, it leaves a wreck and hurts characters within 10 m, by
		/// distance (WeaponManager: 250 at 0 m, nothing from 10 m).
		/// </summary>
		static CharacterHealth Barrel(string name, Vector3 position, GameObject wreck, GameObject explosion)
		{
			CharacterHealth barrel = Target(name, null, position, new Vector3(1.5f, 1.5f, 1.5f), 30f);
			barrel.gameObject.AddComponent<Barrel>().Set("_afterExplosionBarrelPrefab", wreck).Set("_explosionParticleEffectPrefab", explosion)
				.Set("_characterLayer", (LayerMask)(1 << CharacterLayer)).Set("_explosionDamage", 250f).Set("_explosionRadius", 10f);
			return barrel;
		}

		/// <summary>
		/// A minimap marker following a character; an enemy's goes when the enemy dies.
		/// </summary>
		static void Marker(string name, GameObject parent, GameObject target, CharacterHealth health, bool enemy)
		{
			MinimapFollowScript marker = Kit.Add<MinimapFollowScript>(name, parent);
			marker.player = target;
			marker.characterHealth = health;
			if (!enemy)
				return;
			string[] parts = { "Ring", "Dot", "Arrow", "Icon" };
			for (int i = 0; i < parts.Length; i++)
				Kit.Go(parts[i], marker.gameObject);
			marker.gameObject.AddComponent<MinimapEnemyMarker>();
		}

		/// <summary>
		/// The gate at z: a sliding and a rotating wing, opened by standing 3 s in the trigger box
		/// in front of it (z - 8 .. z - 1), with the countdown shown by the DoorsManager's fill.
		/// </summary>
		static void Door(LevelWorld w, float z, bool autoClose)
		{
			GameObject gate = Kit.Go("Gate");
			gate.transform.position = new Vector3(0f, 0f, z);
			SlidingDoor sliding = Kit.Add<SlidingDoor>("SlidingDoor", gate);
			sliding.transform.localPosition = new Vector3(-1.5f, 1.5f, 0f);
			sliding.Set("_closePosition", new Vector3(-1.5f, 1.5f, 0f)).Set("_openPosition", new Vector3(-4.5f, 1.5f, 0f));
			RotatingDoor rotating = Kit.Add<RotatingDoor>("RotatingDoor", gate);
			rotating.transform.localPosition = new Vector3(1.5f, 1.5f, 0f);
			rotating.Set("_closeEulerAngle", Vector3.zero).Set("_openEulerAngle", new Vector3(0f, 90f, 0f));

			w.Door = Trigger<DoorTrigger>("DoorTrigger", gate, new Vector3(0f, 1f, z - 4.5f), new Vector3(8f, 4f, 7f))
				.Set("_doors", new Door[] { sliding, rotating }).Set("_doorOpenTime", 3f).Set("_autoCloseOnTriggerExit", autoClose);
			Kit.Add<DoorsManager>("DoorsManager").Set("_hUDFilledImage", w.Hud.DoorFill);
		}

		#endregion
	}

	/// <summary>
	/// Where a level's things stand (x, z in metres; the player starts at the origin).
	/// </summary>
	sealed class LevelLayout
	{
		public string Map;
		public Vector3[] Enemies;
		/// <summary>
		/// z of each checkpoint along the path (x = 0), in the order the map points at them.
		/// </summary>
		public float[] Checkpoints;
		public float DoorZ;
		public bool DoorAutoClose = true;
		public Vector3 CashBox;
		public Vector3[] Barrels;
	}

	/// <summary>
	/// What the generic builder made, for a level's own additions.
	/// </summary>
	sealed class LevelWorld
	{
		public int Skins;
		public Level Level;
		public GameObject Player;
		public CharacterHealth PlayerHealth;
		public Gun[] Guns;
		public Camera Camera;
		public InputController Input;
		public List<CharacterHealth> EnemyHealth = new List<CharacterHealth>();
		public DoorTrigger Door;
		public CashTrigger CashBox;
		public List<CharacterHealth> Barrels = new List<CharacterHealth>();
		public LevelHud Hud;
	}
}

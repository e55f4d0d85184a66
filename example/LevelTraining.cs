using CommandoX;
using CoverShooter;
using DortaTix;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The AI package's part for a lone enemy: while its sight is alerted it aims its controller
	/// at the target and holds fire (the controller fires its gun; a dead enemy does not).
	/// </summary>
	public class EnemyFire : MonoBehaviour
	{
		public Transform Target;

		void Update()
		{
			MobileController controller = GetComponent<MobileController>();
			Vector3 aim = Target.position - transform.position;
			controller.Aiming = new Vector2(aim.x, aim.z);
			controller.HasAiming = controller.Fire = GetComponent<AISight>().IsAlerted;
		}
	}

	/// <summary>
	/// "Training": the generic level laid out as a course along +Z, with the TutorialAssistant and
	/// everything it points at. The steps: two camera paths and popups (BottomPopupButton goes on);
	/// walk into MoveTarget (z 6..10); shoot TargetLeft, TargetRight (x = -8 / 8 beside z 5..11)
	/// and TargetBack (z = -4); stand in the gate's DoorTrigger (z 21.5..28.5) for 3 s; crouch
	/// (CrouchButton); shoot the Enemy ahead (z = 45), which hits back within 15 m; shoot the
	/// Barrel behind (z = 14, more than 7 m away); walk into the CashBox (z 36..40); the mission
	/// passes.
	/// </summary>
	static class LevelTraining
	{
		public static void Build()
		{
			LevelLayout layout = new LevelLayout();
			layout.Map = "MapTraining";
			layout.Enemies = new Vector3[] { new Vector3(0f, 0f, 45f) };
			layout.Checkpoints = new float[] { 8f, 25f, 38f, 45f };
			layout.DoorZ = 30f;
			layout.DoorAutoClose = false;
			layout.CashBox = new Vector3(0f, 0f, 38f);
			layout.Barrels = new Vector3[] { new Vector3(0f, 0f, 14f) };
			LevelWorld w = LevelScenes.Build(layout);

			// Objectives 0 movement, 1 targets, 2 enemy, as the tutorial expects.
			GameObject objectives = Kit.Go("Objectives");
			GameObject move = Kit.Add<TriggerBasedObjective>("MoveObjective", objectives).Set("_objectiveId", 0).gameObject;
			Transform moveTarget = LevelScenes.Trigger<MissionTrigger>("MoveTarget", move, new Vector3(0f, 1f, 8f), new Vector3(6f, 4f, 4f)).transform;
			GameObject range = Kit.Go("ShootingRange");
			CharacterHealth[] targets =
			{
				LevelScenes.Target("TargetLeft", range, new Vector3(-8f, 0f, 8f), new Vector3(1f, 2f, 6f), 60f),
				LevelScenes.Target("TargetRight", range, new Vector3(8f, 0f, 8f), new Vector3(1f, 2f, 6f), 60f),
				LevelScenes.Target("TargetBack", range, new Vector3(0f, 0f, -4f), new Vector3(4f, 2f, 1f), 60f),
			};
			MissionObjective[] missionObjectives =
			{
				move.GetComponent<TriggerBasedObjective>(),
				LevelScenes.Kill("TargetsObjective", objectives, 1, targets),
				LevelScenes.Kill("EnemyObjective", objectives, 2, w.EnemyHealth.ToArray()),
			};

			// The first path sweeps over the course, the second comes down to the rest pose behind
			// the player.
			Transform path1 = Kit.Go("CutScenePath1").transform;
			Node(path1, new Vector3(20f, 20f, 50f), new Vector3(0f, 0f, 25f), 40f, 2f, 0.5f);
			Node(path1, new Vector3(-20f, 20f, 50f), new Vector3(0f, 0f, 25f), 40f, 2f, 0f);
			Transform path2 = Kit.Go("CutScenePath2").transform;
			Node(path2, new Vector3(0f, 15f, 45f), new Vector3(0f, 0f, 30f), 40f, 4f, 0f);
			Node(path2, new Vector3(0f, 8.3f, -6.7f), new Vector3(0f, 2f, 1f), 50f, 4f, 0f);

			Transform gate = w.Door.transform.parent;
			Transform enemy = w.EnemyHealth[0].transform;
			// The enemy shoots the player it sees, hitting within 15 m (not from the gate's trigger).
			CharacterMotor enemyMotor = enemy.gameObject.AddComponent<CharacterMotor>();
			enemyMotor.Gun = Kit.Add<Gun>("EnemyGun", enemy.gameObject);
			enemyMotor.Gun.Damage = 20f;
			enemyMotor.Gun.Rate = 2f;
			enemyMotor.Gun.Distance = 15f;
			enemy.gameObject.AddComponent<MobileController>();
			enemy.gameObject.AddComponent<EnemyFire>().Target = w.Player.transform;
			Kit.Go("Tutorial").AddComponent<TutorialAssistant>().Set("playerHealth", w.PlayerHealth)
				.Set("movementJoystick", w.Hud.MovementJoystick).Set("aimJoystick", w.Hud.AimJoystick)
				.Set("missionObjectives", missionObjectives)
				.Set("camTargets", new Transform[] { moveTarget, range.transform, gate })
				.Set("maskTargets", new ReverseMaskTarget[]
				{
					Mask(w.Hud.ObjectivePanel, "MaskRect", null),
					Mask((RectTransform)w.Hud.MovementJoystick.transform, "MaskCircle", null),
					Mask((RectTransform)w.Hud.AimJoystick.transform, "MaskCircle", null),
					Mask(w.Hud.CrouchButton, "MaskCircle", w.Hud.CrouchButton),
				})
				.Set("cameraLookAtTargets", new Transform[] { moveTarget, gate, enemy })
				.Set("door", w.Door).Set("enemyHealth", w.EnemyHealth[0]).Set("barrel", w.Barrels[0]).Set("cashBox", w.CashBox)
				.Set("movementJoystickAnimation", w.Hud.MovementAnimation).Set("aimJoystickAnimation", w.Hud.AimAnimation)
				.Set("crouchAnimation", w.Hud.CrouchAnimation)
				.Set("cutSceneNodesContainer1", path1).Set("cutSceneNodesContainer2", path2).Set("bottomPopupBlankTime", 0.4f);
		}

		/// <summary>
		/// A camera path node at position looking at a point; the segment leaving it lasts
		/// distance / (10 × speed) seconds, after its delay.
		/// </summary>
		static void Node(Transform path, Vector3 position, Vector3 lookAt, float fieldOfView, float speed, float delay)
		{
			CutSceneNode node = Kit.Add<CutSceneNode>("Node" + (path.childCount + 1), path.gameObject);
			node.transform.position = position;
			node.transform.forward = lookAt - position;
			node.camFieldOfView = fieldOfView;
			node.speed = speed;
			node.delay = delay;
			node.Set("_moveEaseType", EaseType.easeOutQuad).Set("_rotateEaseType", EaseType.linear).Set("_fovEaseType", EaseType.linear);
		}

		/// <summary>
		/// A mask hole around a HUD element, 20 units wider and taller than it.
		/// </summary>
		static ReverseMaskTarget Mask(RectTransform target, string graphic, RectTransform upperSibling)
		{
			ReverseMaskTarget mask = new ReverseMaskTarget();
			mask.target = target;
			mask.upperSiblingTransform = upperSibling;
			mask.maskGraphic = Kit.Sprite(graphic);
			mask.offset = new Vector2(20f, 20f);
			return mask;
		}
	}
}

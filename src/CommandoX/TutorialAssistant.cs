/*
 * Runs a scripted tutorial as one coroutine started in `Start`. It first disables the three
 * objectives and player input. Camera cut-scenes, bottom popups and reverse masks then introduce
 * each step in turn. Each step enables only the controls and objective it needs, then waits on
 * input, objective completion, the door, the barrel or the cash box before moving on. At the end
 * it sets the "TutorialFirstRun" preference and passes the mission.
 */
using System.Collections;
using System.Collections.Generic;
using CoverShooter;
using DortaTix;
using Zenject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace CommandoX
{
	/// <summary>
	/// Controller script to manage tutorial.
	/// </summary>
	[AddComponentMenu("CommandoX/Mission/TutorialAsssistant")]
	public class TutorialAssistant : MonoBehaviour
	{
		public CoverShooter.CharacterHealth playerHealth;
		public GameObject movementJoystick;
		public GameObject aimJoystick;
		/// <summary>
		/// Needs at least three entries. Index 0 is enabled for the movement step, 1 for target
		/// practice and 2 for the enemy step.
		/// </summary>
		public MissionObjective[] missionObjectives;
		[Inject]
		public CameraManager cameraManager;
		[Inject]
		public InputController inputController;
		public Transform[] camTargets;
		/// <summary>
		/// Indices 0 to 3 are shown in order by the reverse mask; `cameraLookAtTargets` is read at
		/// indices 1 and 2.
		/// </summary>
		public ReverseMaskTarget[] maskTargets;
		public Transform[] cameraLookAtTargets;
		public DoorTrigger door;
		public CoverShooter.CharacterHealth enemyHealth;
		public CoverShooter.CharacterHealth barrel;
		public CashTrigger cashBox;
		public GameObject movementJoystickAnimation;
		public GameObject aimJoystickAnimation;
		public GameObject crouchAnimation;
		public Transform cutSceneNodesContainer1;
		public Transform cutSceneNodesContainer2;
		/// <summary>
		/// Passed as the `waitTime` of `ShowBottomPopupText` to hold an empty popup for that long
		/// after some texts.
		/// </summary>
		public float bottomPopupBlankTime = 0.4f;

		void Start()
		{
			StartCoroutine(Tutorial());
		}

		void SetCameraToPos(Transform transform)
		{
		}

		IEnumerator Tutorial()
		{
			// Disable all objectives during tutorial
			missionObjectives[0].gameObject.SetActive(false);
			missionObjectives[1].gameObject.SetActive(false);
			missionObjectives[2].gameObject.SetActive(false);

			// Default settings for tutorial
			inputController.DisableInput();
			movementJoystick.SetActive(true);
			aimJoystick.SetActive(false);
			movementJoystickAnimation.SetActive(false);
			aimJoystickAnimation.SetActive(false);
			crouchAnimation.SetActive(false);
			// The barrel cannot be damaged until the barrel step turns damage back on.
			barrel.IsTakingDamage = false;
			yield return null;
			// Hide panels
			Singleton<HUDGeneralFunctions>.Instance.RunningPanel.ShowHUDAndDialogPanel(false);
			// Start first prologue
			cameraManager.MoveCameraVia(cutSceneNodesContainer1.GetComponentsInChildren<CutSceneNode>(), false);
			// Waits frame by frame until the camera has finished its path through the cut-scene
			// nodes.
			while (cameraManager.IsMovingVia)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.25f);
			yield return StartCoroutine(ShowBottomPopupText("Welcome back Ace. Its time for you to rejoin the fight for your nation.", bottomPopupBlankTime));
			yield return StartCoroutine(ShowBottomPopupText("This is basic training, follow the instructions to show you are battle ready."));
			Singleton<HUDGeneralFunctions>.Instance.RunningPanel.ShowHUDAndDialogPanel(false);
			yield return new WaitForSeconds(0.5f);
			cameraManager.MoveCameraVia(cutSceneNodesContainer2.GetComponentsInChildren<CutSceneNode>(), false);
			while (cameraManager.IsMovingVia)
			{
				yield return null;
			}
			yield return null;
			cameraManager.SetCameraToCharacter(resetFOV: false);
			Singleton<HUDGeneralFunctions>.Instance.RunningPanel.ShowHUDPanel(true);
			yield return new WaitForSeconds(0.5f);
			Singleton<HUDObjectivePanel>.Instance.OpenPanel();
			yield return new WaitForSeconds(0.5f);
			Singleton<TutorialCanvas>.Instance.ReverseMask.ShowMask(maskTargets[0]);
			yield return StartCoroutine(ShowBottomPopupText("Those are the objectives of a level. Complete the objectives to unlock rewards.", bottomPopupBlankTime, hideHUD: false));
			yield return new WaitForSeconds(0.25f);
			Singleton<TutorialCanvas>.Instance.ReverseMask.HideMask();
			yield return new WaitForSeconds(0.5f);
			Singleton<TutorialCanvas>.Instance.ReverseMask.ShowMask(maskTargets[1]);
			yield return StartCoroutine(ShowBottomPopupText("Next movement. Use the left joystick to move to target location.", hideHUD: false));
			// Start movement objective
			missionObjectives[0].gameObject.SetActive(true);
			inputController.EnableInput();
			movementJoystickAnimation.SetActive(true);
			// The hint animation stays until the stick is pushed past half its range.
			while (inputController.MovementInput.magnitude < 0.5f)
			{
				yield return null;
			}
			movementJoystickAnimation.SetActive(false);
			Singleton<TutorialCanvas>.Instance.ReverseMask.HideMask();
			while (!missionObjectives[0].ObjectiveCompleted)
			{
				yield return null;
			}
			// Movement completed, move to shooting
			inputController.DisableInput();
			inputController.ResetInput();
			movementJoystick.SetActive(false);
			yield return StartCoroutine(ShowBottomPopupText("Next task is target practice. To shoot, aim and drag the right joystick. Destroy three targets."));
			missionObjectives[1].gameObject.SetActive(true);
			aimJoystick.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			Singleton<TutorialCanvas>.Instance.ReverseMask.ShowMask(maskTargets[2]);
			inputController.EnableInput();
			aimJoystickAnimation.SetActive(true);
			while (inputController.AimInput.magnitude < 0.5f)
			{
				yield return null;
			}
			aimJoystickAnimation.SetActive(false);
			Singleton<TutorialCanvas>.Instance.ReverseMask.HideMask();
			while (!missionObjectives[1].ObjectiveCompleted)
			{
				yield return null;
			}
			// Move to interaction
			inputController.DisableInput();
			movementJoystick.SetActive(true);
			aimJoystick.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			inputController.ResetInput();
			cameraManager.SetCameraLookAt(cameraLookAtTargets[1].position, 10f, 1f);
			yield return StartCoroutine(ShowBottomPopupText("Interactable objects are marked with the blue glow. Move to the target and open the gate."));
			yield return new WaitForSeconds(1f);
			inputController.EnableInput();
			inputController.ResetInput();
			cameraManager.SetCameraToCharacter(resetFOV: false);
			while (!door.IsDoorOpen)
			{
				yield return null;
			}
			inputController.DisableInput();
			inputController.ResetInput();
			// Show enemies
			cameraManager.SetCameraLookAt(cameraLookAtTargets[2].position + Vector3.up * 1.5f, 25f, 1f);
			yield return StartCoroutine(ShowBottomPopupText("Over there is real enemy, the closer they get to you the more damage they do.", bottomPopupBlankTime));
			cameraManager.SetCameraToCharacter(resetFOV: false);
			yield return new WaitForSeconds(0.5f);
			inputController.ResetInput();
			inputController.EnableInput();
			yield return new WaitForSeconds(0.5f);
			Singleton<TutorialCanvas>.Instance.ReverseMask.ShowMask(maskTargets[3]);
			yield return StartCoroutine(ShowBottomPopupText("Use your crouch button to enter stealth mode.", hideHUD: false));
			crouchAnimation.SetActive(true);
			// Waits until the crouch input is pressed before removing the hint.
			while (!inputController.CrouchInput)
			{
				yield return null;
			}
			crouchAnimation.SetActive(false);
			Singleton<TutorialCanvas>.Instance.ReverseMask.HideMask();
			yield return new WaitForSeconds(0.5f);
			// Reveal enemy shooting
			missionObjectives[2].gameObject.SetActive(true);
			inputController.ResetInput();
			while (!missionObjectives[2].ObjectiveCompleted)
			{
				// The player cannot die in the enemy step: once health drops below half, for
				// example below 50 of 100, damage is switched off.
				if (playerHealth.Health < playerHealth.MaxHealth * 0.5f)
				{
					playerHealth.IsTakingDamage = false;
				}
				yield return null;
			}
			inputController.ResetInput();

			// Reveal barrel mechanism
			yield return new WaitForSeconds(0.25f);
			inputController.ResetInput();
			cameraManager.SetCameraLookAt(barrel.transform.position + Vector3.up * 1f, 14f, 1f);
			yield return StartCoroutine(ShowBottomPopupText("Some objects in the environment can be exploded. Shoot the barrel to open the way.", bottomPopupBlankTime));
			cameraManager.SetCameraToCharacter(resetFOV: false);
			barrel.IsTakingDamage = true;
			// Unity's object comparison makes this loop end when the barrel is destroyed; the cash
			// box loop works the same way.
			while (barrel)
			{
				yield return null;	
			}

			inputController.ResetInput();
			yield return new WaitForSeconds(0.25f);
			inputController.ResetInput();
			cameraManager.SetCameraLookAt(cashBox.transform.position, 25f, 1f);
			yield return StartCoroutine(ShowBottomPopupText("There are many lootboxes in different levels. Collect the cash to unlock better equipment.", bottomPopupBlankTime));
			cameraManager.SetCameraToCharacter(resetFOV: false);
			while (cashBox)
			{
				yield return null;
			}

			inputController.DisableInput();
			inputController.ResetInput();
			yield return StartCoroutine(ShowBottomPopupText("Congratulations Ace, you have completed your training. You can now join your first mission."));
			// The flag is set before the mission is passed.
			PlayerPrefs.SetInt("TutorialFirstRun", 1);
			Level.ActiveLevel.PassMission();
		}

		/// <summary>
		/// Shows the text, then waits until the popup is no longer visible. With a positive
		/// `waitTime`, it then shows an empty popup for that long before hiding it. `hideHUD` is
		/// passed on to both show calls.
		/// </summary>
		IEnumerator ShowBottomPopupText(string text, float waitTime = 0f, bool hideHUD = true)
		{
			Singleton<HUDGeneralFunctions>.Instance.ShowBottomPopupText(text, hideHUD);
			while (Singleton<HUDGeneralFunctions>.Instance.BottomPopupText.IsVisible)
			{
				yield return null;	
			}
			if (waitTime > 0f)
			{
				Singleton<HUDGeneralFunctions>.Instance.ShowBottomPopupText(string.Empty, hideHUD);
				yield return new WaitForSeconds(waitTime);
				Singleton<HUDGeneralFunctions>.Instance.HideBottomPopupText();
			}
		}
	}
}

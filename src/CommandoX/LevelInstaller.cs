using UnityEngine;
using Zenject;

namespace CommandoX
{
	/// <summary>
	/// Binds a level scene's shared objects for every [Inject] member: the ids are 1 enemies'
	/// container, 2 checkpoints' container, 3 main camera (and its Transform), 5 player Transform.
	/// </summary>
	[AddComponentMenu("CommandoX/General/Level Installer")]
	public class LevelInstaller : MonoInstaller
	{
		[SerializeField]
		private CameraController _cameraController;
		[SerializeField]
		private CameraManager _cameraManager;
		[SerializeField]
		private InputController _inputController;
		[SerializeField]
		private CoverShooter.MobileController _playerController;
		[SerializeField]
		private CoverShooter.CharacterHealth _playerHealth;
		[SerializeField]
		private Camera _camera;
		[SerializeField]
		private Transform _enemiesContainer;
		[SerializeField]
		private Transform _checkpointsContainer;

		public override void InstallBindings()
		{
			Container.BindInstance(_cameraController);
			Container.BindInstance(_cameraManager);
			Container.BindInstance(_inputController);
			Container.BindInstance(_playerController);
			Container.BindInstance(_playerHealth);
			Container.BindInstance(_camera).WithId(3);
			Container.BindInstance(_camera.transform).WithId(3);
			Container.BindInstance(_playerHealth.transform).WithId(5);
			Container.BindInstance(_enemiesContainer).WithId(1);
			Container.BindInstance(_checkpointsContainer).WithId(2);
		}
	}
}

/*
 * Recycles instances of one prefab through a fixed-capacity stack of inactive PoolObject
 * components. InitiatePool fills the stack with _maxPoolObjects inactive copies. GetFromPool pops
 * and activates one, or instantiates a new copy when the stack is empty, and AddToPool pushes a
 * returned object or destroys it when the stack is full. Each handed-out PoolObject remembers its
 * Pool, so disabling it sends it back.
 */
using UnityEngine;

namespace DortaTix
{
	[AddComponentMenu("DortaTix/Utilities/General/Mono Pool")]
	public class MonoPool : MonoBehaviour
	{
		[SerializeField] private Pool _pool;

		private void Start()
		{
			_pool.InitiatePool();
		}


		public PoolObject GetPoolObject(Vector3 initiatePosition, Quaternion initiateRotation, Transform parentTransform = null)
		{
			return _pool.GetFromPool(initiatePosition, initiateRotation, parentTransform);
		}
	}

	[System.Serializable]
	public class Pool
	{
		[SerializeField] private int _maxPoolObjects = 10;
		[SerializeField] private GameObject _poolObjectPrefab;
		private PoolObject[] _poolObjects;
		/// <summary>
		/// Index of the top stacked object: -1 means empty and _maxPoolObjects - 1 means full.
		/// </summary>
		private int _currentPoolObjectIndex = -1;
		private bool _poolInitiated;

		public void InitiatePool()
		{
			if (!_poolInitiated)
			{
				_poolObjects = new PoolObject[_maxPoolObjects];
				for (int i = 0; i < _maxPoolObjects; i++)
				{
					GameObject go = GameObject.Instantiate(_poolObjectPrefab);
					PoolObject po = go.GetComponent<PoolObject>();
					if (po)
					{
						AddToPool(po);
					}
					else
					{
						Debug.LogError("Pool Object prefab must have the component 'PoolObject'");
					}
				}
				_poolInitiated = true;
			}
		}

		public void AddToPool(PoolObject objectToBeAddedToPool)
		{
			if (_currentPoolObjectIndex + 1 < _maxPoolObjects)
			{
				// The owner is cleared before deactivating, so the OnDisable that SetActive(false)
				// triggers finds no pool and the object is not pushed twice.
				objectToBeAddedToPool.SetPool(null);
				if (objectToBeAddedToPool.gameObject.activeSelf)
				{
					objectToBeAddedToPool.gameObject.SetActive(false);
				}
				_poolObjects[_currentPoolObjectIndex + 1] = objectToBeAddedToPool;
				_currentPoolObjectIndex++;
			}
			else
			{
				// With _maxPoolObjects 10 and ten objects already stacked, an eleventh return is
				// destroyed.
				GameObject.Destroy(objectToBeAddedToPool.gameObject);
			}
		}

		public PoolObject GetFromPool(Vector3 initiatePosition, Quaternion initiateRotation, Transform parentTransform = null)
		{
			if (!_poolInitiated)
			{
				// Lazy filling covers calls made before MonoPool.Start has run.
				InitiatePool();
			}

			PoolObject poolObject;
			if (_currentPoolObjectIndex >= 0)
			{
				poolObject = _poolObjects[_currentPoolObjectIndex];
				_poolObjects[_currentPoolObjectIndex] = null;
				_currentPoolObjectIndex--;
				poolObject.transform.position = initiatePosition;
				poolObject.transform.rotation = initiateRotation;
				// SetParent keeps the world pose set just above by default, and a null parent
				// places the object at the scene root.
				poolObject.transform.SetParent(parentTransform);
				poolObject.gameObject.SetActive(true);
			}
			else
			{
				GameObject go = GameObject.Instantiate(_poolObjectPrefab.gameObject, initiatePosition, initiateRotation, parentTransform);
				poolObject = go.GetComponent<PoolObject>();
			}

			// Lets the object return itself here once it is disabled.
			poolObject.SetPool(this);

			return poolObject;
		}
	}

	[AddComponentMenu("DortaTix/Utilities/General/Pool Object")]
	public class PoolObject : MonoBehaviour
	{
		[TooltipAttribute("Automatically add this to pool OnDisable")]
		[SerializeField] private bool _autoAddToPool = true;
		private Pool _myPool;
		public bool AutoAddToPool { get => _autoAddToPool; set => _autoAddToPool = value; }

		protected virtual void OnDisable()
		{
			if (AutoAddToPool)
			{
				AddThisToPool();
			}
		}

		public void SetPool(Pool pool)
		{
			_myPool = pool;
		}

		public bool AddThisToPool()
		{
			if (_myPool != null)
			{
				_myPool.AddToPool(this);
				return true;
			}
			return false;
		}
	}
}

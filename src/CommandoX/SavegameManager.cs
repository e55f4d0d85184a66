using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace CommandoX
{
	/// <summary>
	/// The class for serializing and de-serializing savefile.
	/// </summary>
	[AddComponentMenu("CommandoX/Savegame/Manager")]
	public class SavegameManager : DortaTix.Singleton<SavegameManager>
	{
		/// <summary>
		/// The game save data.
		/// </summary>
		public UserData userData = new UserData();
		/// <summary>
		/// Invokes when game is saving.
		/// </summary>
		public UnityEngine.Events.UnityEvent event_OnSave = new UnityEngine.Events.UnityEvent();
		/// <summary>
		/// Invokes when game is loading.
		/// </summary>
		public UnityEngine.Events.UnityEvent event_OnLoad = new UnityEngine.Events.UnityEvent();

		void Start()
		{
			// Deletes the save file once, when the stored marker is below 2 (an unset key reads as
			// 0). It then records 2 so later starts keep the file.
			if (PlayerPrefs.GetInt("DirtySaveData") < 2)
			{
				DeleteData();
				PlayerPrefs.SetInt("DirtySaveData", 2);
			}
			LoadData();
		}

		void OnApplicationFocus(bool focus)
		{
			// Saves when the app loses focus, such as when it goes to the background.
			if(!focus)
			{
				SaveData();
			}
		}

		/// <summary>
		/// Serialize the savedata to the specified file name.
		/// </summary>
		/// <param name="fileName">File name.</param>
		public void SaveData(string fileName = "/Savegame0")
		{
			// Raised first so GameData copies runtime state into playerData before it is written.
			// Only playerData goes to the file.
			event_OnSave.Invoke();
			BinaryFormatter bf = new BinaryFormatter();
			// FileMode.Create replaces any existing file. fileName starts with a slash because it
			// is appended to persistentDataPath.
			using (Stream saveFileStream = File.Open(Application.persistentDataPath + fileName, FileMode.Create))
			{
				bf.Serialize(saveFileStream, userData.playerData);
			}
		}

		/// <summary>
		/// Deserialize savedata from the specified file name.
		/// </summary>
		/// <param name="fileName">File name.</param>
		public void LoadData(string fileName = "/Savegame0")
		{
			if (File.Exists(Application.persistentDataPath + fileName))
			{
				// Any failure, including a type the binder rejects, leaves the previous playerData
				// in place. event_OnLoad is raised either way, also when no file exists.
				try
				{
					BinaryFormatter bf = new BinaryFormatter();
					bf.Binder = new PlayerDataBinder();
					using (Stream saveFileStream = File.Open(Application.persistentDataPath + fileName, FileMode.Open))
					{
						userData.playerData = (PlayerData) bf.Deserialize(saveFileStream);
					}
				}
				catch { }
			}
			event_OnLoad.Invoke();
		}

		/// <summary>
		/// Deletes the save data of file name.
		/// </summary>
		/// <param name="fileName">File name.</param>
		public void DeleteData(string fileName = "/Savegame0")
		{
			File.Delete(Application.persistentDataPath + fileName);
		}

		/// <summary>
		/// Only lets the save file resolve to the player data and arrays of primitive values.
		/// </summary>
		sealed class PlayerDataBinder : SerializationBinder
		{
			public override System.Type BindToType(string assemblyName, string typeName)
			{
				// PlayerData is matched by full name, ignoring the assembly. Other names go
				// through Type.GetType, which without an assembly looks only in the calling
				// assembly and mscorlib. Nested arrays are unwrapped, so bool[][][] passes.
				if (typeName == typeof(PlayerData).FullName)
				{
					return typeof(PlayerData);
				}
				System.Type type = System.Type.GetType(typeName);
				System.Type elementType = type;
				while (elementType != null && elementType.IsArray)
				{
					elementType = elementType.GetElementType();
				}
				if (elementType != null && elementType.IsPrimitive)
				{
					return type;
				}
				// An unknown name also ends here, since Type.GetType then returns null.
				throw new SerializationException("Unexpected type in save data: " + typeName);
			}
		}
	}
}

// Stand-in for the game engine's scene management: scenes are built by builders registered with EngineHost.
using System;

namespace UnityEngine
{
	/// <summary>A pending scene load: progress rises over a few frames; isDone once loaded.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal readonly string sceneName;
		internal readonly SceneManagement.LoadSceneMode mode;
		internal int steps;

		internal AsyncOperation(string sceneName, SceneManagement.LoadSceneMode mode)
		{
			this.sceneName = sceneName;
			this.mode = mode;
		}

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	internal sealed class SceneData
	{
		public readonly string name;
		public SceneData(string name) { this.name = name; }
	}

	public struct Scene
	{
		internal readonly SceneData data;
		internal Scene(SceneData data) { this.data = data; }

		public string name { get { return data.name; } }

		public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
		public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).data == data; }
		public override int GetHashCode() { return data != null ? data.GetHashCode() : 0; }
	}

	/// <summary>Loads happen at the end of a frame. An unknown scene name is logged as an error.</summary>
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(EngineHost.ActiveScene); }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { EngineHost.QueueLoad(sceneName, mode, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return EngineHost.QueueLoad(sceneName, mode, true); }

		internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
		{
			if (sceneLoaded != null) sceneLoaded(scene, mode);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }
	}
}

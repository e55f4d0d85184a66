// Stand-in for the game engine's Renderer, MeshRenderer, SkinnedMeshRenderer and LineRenderer: data only, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool _enabled = true;
		[SerializeField] Material _sharedMaterial;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Material sharedMaterial { get { return _sharedMaterial; } set { _sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] _positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	/// <summary>A sprite asset: only its name (missing art is a blank placeholder).</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}
}

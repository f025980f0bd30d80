// Stand-in for Unity's cameras, renderers, meshes, materials, lights, GUI and particles: they hold their
// values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float depth;
		public float far = 1000f;
		public float fieldOfView = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.CompareTag("MainCamera") && c.enabled)
						return c;
				return null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		/// <summary>
		/// The shader text is ignored, unlike Unity, which builds the material's shader from it.
		/// </summary>
		public Material(string contents) { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		/// <summary>
		/// These three methods do nothing here. In Unity they compute the normals and bounds and
		/// reorder the mesh data.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		/// <summary>The text's font material.</summary>
		public Material material = new Material("");
	}

	public static class GUI
	{
		internal static Vector2? click;
		internal static bool clicked;
		public static Color color = Color.white;

		/// <summary>True when the host clicked inside the rectangle this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			if (click == null || !position.Contains(click.Value))
				return false;
			clicked = true;
			return true;
		}

		internal static void EndFrame()
		{
			click = null;
			clicked = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
	}
}

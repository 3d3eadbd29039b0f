// Stand-in for the Unity engine's textures, sprites and meshes (not the engine itself). Images are
// decoded and encoded for real with SixLabors.ImageSharp; nothing is drawn.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal Image<Rgba32> image;
		public Texture2D(int width, int height) { image = new Image<Rgba32>(width, height); }
		public int width { get { return image.Width; } }
		public int height { get { return image.Height; } }
		internal bool LoadImage(byte[] data)
		{
			try { image = SixLabors.ImageSharp.Image.Load<Rgba32>(data); return true; }
			catch (System.Exception) { return false; }
		}
		public byte[] EncodeToPNG()
		{
			using (var stream = new MemoryStream()) { image.SaveAsPng(stream); return stream.ToArray(); }
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
	}

	public class Material : Object { public Texture mainTexture; }
	public class Renderer : Component { public Material material = new Material(); }
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector2[] uvs;
		// A copy, as in the engine: changes count once assigned back.
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public int vertexCount { get { return uvs.Length; } }

		// The engine's default cube: 24 vertices, four a face, each face mapped to the whole texture.
		internal static Mesh Cube()
		{
			float[] u = { 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 0, 1, 1, 0, 0, 1, 1, 0, 0, 1, 1 };
			float[] v = { 0, 0, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 0, 0, 1, 1, 0, 0, 1, 1, 0 };
			var uvs = new Vector2[24];
			for (int i = 0; i < 24; i++) uvs[i] = new Vector2(u[i], v[i]);
			return new Mesh { uvs = uvs, name = "Cube" };
		}
	}

	public class MeshFilter : Component
	{
		Mesh instance;
		public Mesh sharedMesh = Mesh.Cube();
		// Reading mesh gives this object its own copy of the shared mesh.
		public Mesh mesh { get { return instance ?? (instance = new Mesh { uv = sharedMesh.uv, name = sharedMesh.name + " Instance" }); } }
		internal override Component Clone() { var c = (MeshFilter)base.Clone(); c.instance = null; return c; }
	}
}

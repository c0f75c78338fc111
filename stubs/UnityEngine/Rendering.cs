// Stand-in for Unity's rendering, animation, physics and particle components and assets (Renderer,
// Material, Shader, Texture, Texture2D, TextAsset, Camera, Animation, Animator, Collider, BoxCollider,
// ParticleSystem) (engine not rebuilt): they keep what is set on them and draw or sound nothing. A
// particle system is alive from Play (or being added) while it loops, else for duration + lifetime.
// Box colliders meet as triggers (see Triggers.cs).
namespace UnityEngine
{
	public class Shader : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { internal byte[] data; }
	public class TextAsset : Object { }

	public class Material : Object
	{
		internal readonly System.Collections.Generic.Dictionary<string, Vector4> vectors = new System.Collections.Generic.Dictionary<string, Vector4>();
		public int renderQueue { get; set; }
		public Shader shader { get; set; }
		public void SetVector(string propertyName, Vector4 vector) { vectors[propertyName] = vector; }
	}

	public class Renderer : Component
	{
		Material[] materials = new Material[0];
		public Material sharedMaterial
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
		}
		public Material[] sharedMaterials { get { return materials; } set { materials = value ?? new Material[0]; } }
	}

	public class Camera : Behaviour
	{
		public int eventMask { get; set; } = -1;
	}

	public class Animation : Behaviour
	{
		internal string clipPlaying;
		public bool Play(string animation) { clipPlaying = animation; return true; }
	}

	public class Animator : Behaviour { }

	public class Collider : Component
	{
		bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 5f;
		internal float startedAt = Time.time;
		internal bool playing = true;

		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public float lifetime { get; set; } = 5f;
		public Color startColor { get; set; } = new Color(1, 1, 1, 1);

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				ps.playing = true;
				ps.startedAt = Time.time;
			}
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				if (ps.playing && (ps.loop || Time.time - ps.startedAt < ps.duration + ps.lifetime)) return true;
			return false;
		}
	}
}

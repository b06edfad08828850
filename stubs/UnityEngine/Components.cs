// Stand-in for the Unity engine: renderer, audio and physics components that do no real work but keep
// or print what they were asked. A camera renders a blank image; PNG encoding hands on to SkiaSharp.
using SkiaSharp;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int pixelWidth => 720;
		public int pixelHeight => 1280;
		public RenderTexture targetTexture { get; set; }

		public void Render()
		{
		}
	}

	public class RenderTexture : Object
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }
		public int width { get; }
		public int height { get; }
	}

	public class Texture2D : Object
	{
		private readonly SKBitmap bitmap;

		public Texture2D(int width, int height)
		{
			this.bitmap = new SKBitmap(width, height);
			this.bitmap.Erase(SKColors.Black);
		}

		/// <summary>
		/// What is read is blank, as nothing was rendered.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			using (var image = SKImage.FromBitmap(this.bitmap))
			using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
			{
				return data.ToArray();
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => this.isPlaying = true;
		public void Stop() => this.isPlaying = false;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => StandIn.Print("AudioSource.PlayOneShot " + clip.name);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
	}

	public enum ForceMode
	{
		Impulse = 1,
	}

	/// <summary>
	/// Keeps the impulses given, as velocities of a body of mass 1.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }

		public void AddForce(Vector3 force, ForceMode mode) => this.velocity += force;
		public void AddTorque(Vector3 torque, ForceMode mode) => this.angularVelocity += torque;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}
}

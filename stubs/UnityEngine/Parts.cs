// Stand-in for Unity's engine (UnityEngine.dll), written for the UtopiaGP scripts: the parts of a GameObject
// and the assets they hold. There is no renderer and no sound card: parts keep the state the scripts set and read.
using System;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1, 1, 1);

		// No parenting: the same as position.
		public Vector3 localPosition { get => position; set => position = value; }

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		// Moves along its own axes.
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		// Turns about its own axes.
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class Material : Object
	{
		public Texture mainTexture;

		public Color color;
	}

	public sealed class Font : Object
	{
		public Material material = new Material();
	}

	public sealed class AudioClip : Object
	{
		public float length { get; }

		public AudioClip(float length) { this.length = length; }
	}

	public sealed class Renderer : Component
	{
		Material shown;

		public Material material { get => shown ??= new Material(); set => shown = value; }

		// No cameras here: a renderer on an active GameObject counts as seen.
		public bool isVisible => gameObject.active;
	}

	public sealed class AudioSource : Behaviour
	{
		AudioClip playing;
		bool sounding;
		double startedAt;

		public float volume = 1, pitch = 1, pan;

		public bool loop;

		// A new clip stops the one that sounds.
		public AudioClip clip
		{
			get => playing;
			set { if (value != playing) sounding = false; playing = value; }
		}

		// Until stopped, or until a clip that does not loop has run its length.
		public bool isPlaying =>
			sounding && (loop || playing == null || playing.length <= 0 || Host.now - startedAt < playing.length);

		public void Play() { sounding = true; startedAt = Host.now; }

		public void Stop() => sounding = false;

		public void Pause() => sounding = false;
	}

	public sealed class Animation : Behaviour
	{
		// Nothing moves on screen here: the animation counts as started.
		public bool Play(string animation) => true;
	}

	public sealed class Camera : Behaviour
	{
		public Rect rect;

		public float fieldOfView, farClipPlane;
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture;

		public Rect pixelInset;

		// Its screen rect starts at (position.x * Screen.width + pixelInset.x, position.y * Screen.height + pixelInset.y), y up.
		public bool HitTest(Vector3 screenPosition)
		{
			float left = transform.position.x * Screen.width + pixelInset.x;
			float bottom = transform.position.y * Screen.height + pixelInset.y;
			return Between(screenPosition.x, left, pixelInset.width) && Between(screenPosition.y, bottom, pixelInset.height);
		}

		static bool Between(float value, float start, float size) =>
			value >= Math.Min(start, start + size) && value < Math.Max(start, start + size);
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public sealed class Collision
	{
		public GameObject gameObject { get; }

		internal Collision(GameObject other) { gameObject = other; }
	}
}

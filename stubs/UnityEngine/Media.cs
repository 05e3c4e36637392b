// Stands in for the Unity engine: sprites, renderers and audio. There is no screen or sound device,
// so these only hold their values and Play does nothing.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;

		public void Play() { }
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}

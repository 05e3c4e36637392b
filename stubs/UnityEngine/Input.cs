// Stands in for the Unity engine: input fed by the host one frame at a time, the orthographic
// camera, screen, time, application, resources and the debug log.
namespace UnityEngine
{
	public enum KeyCode { R, Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static Touch[] frameTouches = new Touch[0];
		static int mouseButton = -1;
		static KeyCode? key;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static bool GetMouseButtonDown(int button) { return mouseButton == button; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		public static bool GetKey(KeyCode k) { return key == k; }

		/// <summary>For the host: one touch during the next frame.</summary>
		public static void FeedTouch(TouchPhase phase, Vector2 position)
		{
			frameTouches = new[] { new Touch { phase = phase, position = position } };
		}

		/// <summary>For the host: a mouse button pressed at a screen point during the next frame.</summary>
		public static void FeedMouse(int button, Vector3 position)
		{
			mouseButton = button;
			mousePosition = position;
		}

		/// <summary>For the host: a key pressed during the next frame.</summary>
		public static void FeedKey(KeyCode k) { key = k; }

		internal static void Clear()
		{
			frameTouches = new Touch[0];
			mouseButton = -1;
			key = null;
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>A ray from the camera's plane along +z through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 cam = transform.position;
			return new Ray(new Vector3(cam.x + (pos.x - Screen.width / 2f) * UnitsPerPixel,
				cam.y + (pos.y - Screen.height / 2f) * UnitsPerPixel, cam.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 cam = transform.position;
			return new Vector3((world.x - cam.x) / UnitsPerPixel + Screen.width / 2f,
				(world.y - cam.y) / UnitsPerPixel + Screen.height / 2f, world.z - cam.z);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		/// <summary>The scene is built at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLevel(name); }

		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Host.Load(path) as T; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Output.WriteLine(message == null ? "Null" : message.ToString()); }
	}
}

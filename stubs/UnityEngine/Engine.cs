// Stand-in for the UnityEngine game engine: the application, screen, time, input and immediate-mode
// GUI calls that the game's scripts make. GUI calls add lines to the screen that Host prints.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor;
		public static bool isLoadingLevel;
		public static string loadedLevelName;
		private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "boxing-demo");

		/// <summary>
		/// The folder is made on first use; the tests point it at a fresh one.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static int loadedLevel
		{
			get { return Array.IndexOf(Host.levels, loadedLevelName); }
		}

		/// <summary>
		/// Takes effect at the end of the next frame, which is drawn with isLoadingLevel true.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Host.pending = name;
		}

		public static void LoadLevel (int index)
		{
			LoadLevel(Host.levels[index]);
		}

		public static void Quit ()
		{
			Host.quit = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	/// <summary>
	/// Host sets deltaTime each frame: 1/30 s times timeScale.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	/// <summary>
	/// Host fills these from the commands: a pressed key or a touch lasts one frame.
	/// </summary>
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static bool GetKey (KeyCode key)
		{
			return held.Contains(key) || down.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains(key);
		}

		public static Touch GetTouch (int index)
		{
			return touches[index];
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>
		/// From min to max, max excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class QualitySettings
	{
		public static string[] names = new string[] { "Fast", "Good", "Beautiful" };
		private static int level;

		public static void SetQualityLevel (int index)
		{
			level = index;
		}
	}

	/// <summary>
	/// Layout is not worked out: groups and scroll views only pass through. A button returns true
	/// once on the frame of a click on its label.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;

		public static void Box (Rect position, string text)
		{
			Host.Show(text);
		}

		public static void Label (Rect position, string text)
		{
			Host.Show(text);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Host.Show(text);
		}

		public static bool Button (Rect position, string text)
		{
			Host.Show("[" + text + "]");
			if (text != Host.click)
			{
				return false;
			}
			Host.click = null;
			return true;
		}

		public static void DrawTexture (Rect position, Texture2D image)
		{
			Host.Show(image.name + " turned " + matrix.angle);
		}

		public static void BeginGroup (Rect position)
		{
		}

		public static void EndGroup ()
		{
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView ()
		{
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint)
		{
			GUI.matrix.angle += angle;
		}
	}
}

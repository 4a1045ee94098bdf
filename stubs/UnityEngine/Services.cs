// A plain stand-in for the Unity engine's time, input, screen, application, log and scene services,
// written from what src/ and the example call. Device and OS services only log what they are asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0f;
		}

		/// <summary>
		/// The host's part: what the mouse or finger moved by in this frame.
		/// </summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public static class Screen
	{
		internal static ScreenOrientation current = ScreenOrientation.Portrait;

		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				current = value;
				Debug.Log("Screen.orientation = " + value);
			}
		}
	}

	public static class Application
	{
		public static Action<string> logMessageReceived;
		public static Action quitting;

		/// <summary>
		/// Logs the URL instead of opening a browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			quitting?.Invoke();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Application.logMessageReceived?.Invoke(message.ToString());
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	/// <summary>
	/// Engine scenes are not written, so loading one logs the scene asked for.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			Debug.Log("SceneManager.LoadSceneAsync " + sceneName + " " + mode);
		}
	}
}

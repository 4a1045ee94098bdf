// The example host does the engine's part: it builds the scene in code, as the engine would load it
// with the Inspector's values, runs frames, and delivers tracking, clicks, mouse and swipes typed on
// standard input, one command a line (see README).
using System;
using System.Globalization;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Build, Run and Shown are public so the tests drive the same scene and the same commands as Main
/// does; Main only adds the console loop around them.
/// </summary>
public static class Host
{
	public static void Main()
	{
		bool quit = false;
		// Application.Quit invokes quitting, so a command that quits ends the loop once its own
		// line has been answered, before the next line is read.
		Application.quitting += () => quit = true;
		Build();
		// One frame before any input gives each enabled behaviour on an active object its Start
		// call, so the first command meets scripts that have already started.
		Engine.Frame(1f / 30);
		string line;
		// The loop also ends at the end of input, when ReadLine returns null.
		while (!quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
			Console.WriteLine(Shown());
		}
	}

	/// <summary>
	/// send OBJECT MESSAGE [ARG], mouse DX DY, swipe DX DY or frames N.
	/// </summary>
	public static void Run(string command)
	{
		// RemoveEmptyEntries ignores repeated spaces. An empty line gives an empty array,
		// FirstOrDefault gives null, and no case matches, as with any unknown command.
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
			case "send":
				// The optional fourth word is passed as an int if it parses as one, else as a
				// bool, else as the text itself: "AugmentedContentButtonPressed 2" sends 2,
				// "OnApplicationPause true" sends true, and a URL stays a string. An unknown
				// object name makes Find return null and the call throw.
				GameObject.Find(word[1]).SendMessage(word[2], word.Length < 4 ? null : int.TryParse(word[3], out int number) ? number : bool.TryParse(word[3], out bool flag) ? flag : word[3]);
				break;
			case "mouse":
				// The axes keep their values until the next mouse command or the next Build. After
				// "mouse 1 0", every later read of Mouse X gives 1, not just the next frame's.
				Input.SetAxis("Mouse X", Number(word[1]));
				Input.SetAxis("Mouse Y", Number(word[2]));
				break;
			case "swipe":
				// Only SwipeScreenDelta is filled in; with no subscriber the ?. does nothing.
				LeanTouch.OnFingerSwipe?.Invoke(new LeanFinger { SwipeScreenDelta = new Vector2(Number(word[1]), Number(word[2])) });
				break;
			case "frames":
				// Each frame advances 1/30 s, so "frames 30" moves WaitForSeconds timers on by one
				// second and a playing video on by 30 frames.
				for (int frame = 0; frame < int.Parse(word[1]); frame++)
					Engine.Frame(1f / 30);
				break;
		}
	}

	/// <summary>
	/// The active objects whose Renderer or Canvas is enabled, and each playing video's frame.
	/// </summary>
	public static string Shown()
	{
		string shown = "shown:";
		// FindObjectsOfType returns only objects that are active in the hierarchy, so anything
		// deactivated, or under a deactivated parent, is never listed.
		foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
		{
			VideoPlayer player = go.GetComponent<VideoPlayer>();
			bool playing = player != null && player.isPlaying;
			// The == true comparisons count a missing Renderer or Canvas as hidden. Objects come
			// out in creation order, a playing video with its frame, for example "shown:
			// Intro@12".
			if (playing || go.GetComponent<Renderer>()?.enabled == true || go.GetComponent<Canvas>()?.enabled == true)
				shown += " " + go.name + (playing ? "@" + player.frame : "");
		}
		return shown;
	}

	public static void Build()
	{
		// Clear destroys the old scene first, so its OnDestroy handlers run, and it resets input
		// axes, coroutines and orientation before anything new is made.
		Engine.Clear();
		// A fresh start of the player resets the scripts' static state, as Unity's domain reload does.
		GlobalARManager.b_IsTracking = false;
		GlobalARManager.st_ActiveTag = null;
		TargetManager.b_SwipeDisabledGlobally = false;

		GameObject scanning = Make("Scanning", null, typeof(Canvas));
		// AddComponent runs Awake at once. Fields set after Make are therefore missing in Awake
		// but in place by Start, which waits for the first frame.
		GameObject arCamera = Make("ARCamera", null, typeof(Camera), typeof(GlobalARManager));
		// Camera.main looks up this tag.
		arCamera.tag = "MainCamera";
		arCamera.GetComponent<GlobalARManager>().c_Scanning = scanning.GetComponent<Canvas>();
		Transform screenAnchor = Make("ScreenAnchor", arCamera).transform;
		// Content forced to the screen moves to this point, one unit in front, once tracking is
		// lost.
		screenAnchor.position = new Vector3(0, 0, 1);
		// Both targets share this one menu, so either of them can toggle it.
		GameObject menu = Make("Menu", null, typeof(Canvas), typeof(MenuCanvas));

		GameObject loader = Make("Loader", null, typeof(SceneLoader), typeof(ScreenOrientator));
		GameObject loading = Make("Loading", null, typeof(Canvas));
		Make("Spinner", loading, typeof(RectTransform), typeof(Rotator));
		loader.GetComponent<SceneLoader>().t_LoadingCanvas = loading.transform;
		loader.GetComponent<ScreenOrientator>().b_AutoRotation = true;

		TargetManager target1 = Target("ImageTarget1", "Target1", new Vector3(-2, 0, 5), menu, screenAnchor);
		target1.e_SequenceMode = TargetManager.SequenceMode.VideoToContent;
		target1.auco_StartVideoContent.t_AugmentedContent = Make("Intro", target1.t_ARContent.gameObject, typeof(Renderer), typeof(VideoPlayer), typeof(VideoController)).transform;
		target1.auco_StartVideoContent.b_AutoplayVideo = true;
		target1.t_ReplayIntroVideoButton = Make("ReplayButton", target1.gameObject, typeof(Canvas)).transform;
		target1.ac_ButtonPressed = new AudioClip();
		target1.ac_ScreenSwipe = new AudioClip();
		// The indices here are the numbers sent with AugmentedContentButtonPressed: 0 Model, 1
		// Video, 2 Info, 3 a URL button with no content.
		target1.auco_Array = new[]
		{
			Element(target1, "Model", null, typeof(Renderer), typeof(Collider), typeof(Rigidbody)),
			Element(target1, "Video", "VideoButton", typeof(Renderer), typeof(VideoPlayer), typeof(VideoController)),
			Element(target1, "Info", "InfoButton", typeof(Canvas)),
			Element(target1, null, "WebButton"),
		};
		target1.auco_Array[0].e_ObjectRotationMode = ObjectRotationMode.OneFingerOneAxis;
		target1.auco_Array[0].v3_ObjectRotationAxis = new Vector3(0, 1, 0);
		target1.auco_Array[0].b_ScaleObject = true;
		target1.auco_Array[1].e_AugmentedContent_ButtonMode = ButtonMode.HideSelf;
		target1.auco_Array[1].b_AutoplayVideo = true;
		target1.auco_Array[1].b_CloseAllOtherContentOnInteraction = true;
		target1.auco_Array[2].e_AugmentedContent_ButtonMode = ButtonMode.ToggleAndStay;
		target1.auco_Array[2].ac_AudioButtonPlayback = new AudioClip();
		target1.auco_Array[3].e_AugmentedContent_ButtonMode = ButtonMode.OpenURLAndStay;
		target1.auco_Array[3].st_OpenURL = "https://example.org";

		TargetManager target2 = Target("ImageTarget2", "Target2", new Vector3(2, 0, 5), menu, screenAnchor);
		target2.b_ForceFocusToScreen = true;
		target2.auco_Array = new[]
		{
			Element(target2, "Globe", null, typeof(Renderer), typeof(Collider), typeof(Rigidbody)),
			Element(target2, "Statue", "StatueButton", typeof(Renderer)),
			Element(target2, "ScreenVideo", "ScreenButton", typeof(Canvas), typeof(RawImage), typeof(VideoPlayer), typeof(AudioSource), typeof(ScreenSpaceVideoPlayer)),
		};
		target2.auco_Array[0].e_ObjectRotationMode = ObjectRotationMode.OneFingerAllAxis;
		target2.auco_Array[1].e_ObjectRotationMode = ObjectRotationMode.TwoFingersOneAxis;
		target2.auco_Array[2].b_AutoplayVideo = true;
		ScreenSpaceVideoPlayer screenVideo = target2.auco_Array[2].t_AugmentedContent.GetComponent<ScreenSpaceVideoPlayer>();
		screenVideo.go_Video = screenVideo.gameObject;
		screenVideo.img_RePlay = Make("ReplayIcon", screenVideo.gameObject, typeof(Image)).GetComponent<Image>();
		screenVideo.go_ButtonCanvas = Make("ScreenVideoButtons", null, typeof(Canvas));
		screenVideo.rt_renderTexture = new RenderTexture();

		// Only players on active objects are found. At 60 frames, a playing video ends after two
		// seconds of frames and raises loopPointReached.
		foreach (VideoPlayer player in GameObject.FindObjectsOfType<VideoPlayer>())
			player.frameCount = 60;
	}

	/// <summary>
	/// Components are added in the order given, each one's Awake running before the next is added.
	/// A null parent leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		foreach (Type component in components)
			go.AddComponent(component);
		return go;
	}

	/// <summary>
	/// An image target whose content snaps to the target itself when found, and to screenAnchor when forced to the screen.
	/// </summary>
	static TargetManager Target(string name, string tag, Vector3 position, GameObject menu, Transform screenAnchor)
	{
		// AudioSource is listed first, so it is already on the object when TargetManager's Awake
		// runs.
		GameObject go = Make(name, null, typeof(AudioSource), typeof(TargetManager));
		// This tag is the value st_ActiveTag holds while the target is tracked, as Job01 checks
		// with "Target2".
		go.tag = tag;
		go.transform.position = position;
		TargetManager target = go.GetComponent<TargetManager>();
		target.auco_StartVideoContent = new AugmentedContent();
		// Only the last character is used: "ImageTarget1" gives "Content1", but "ImageTarget12"
		// would give "Content2".
		target.t_ARContent = Make("Content" + name.Last(), go).transform;
		target.t_TargetFound = go.transform;
		target.t_TargetLost = screenAnchor;
		target.go_Menu = menu;
		return target;
	}

	/// <summary>
	/// One entry of auco_Array, with an empty string where the Inspector leaves the URL empty, as Unity's serializer does.
	/// </summary>
	static AugmentedContent Element(TargetManager target, string content, string button, params Type[] components)
	{
		// The button canvas is a child of the target object, while the content goes under
		// t_ARContent. A null name leaves that field null.
		return new AugmentedContent
		{
			st_OpenURL = string.Empty,
			t_AugmentedContent = content == null ? null : Make(content, target.t_ARContent.gameObject, components).transform,
			t_AugmentedContent_ActivationButtonCanvas = button == null ? null : Make(button, target.gameObject, typeof(Canvas)).transform,
		};
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same under any locale; text that is not a
		// number throws.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}

// One test a job of ../shared/jobs.md, numbered as its rows, through the example's scene and commands.
using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test starts from a fresh Host.Build. The
/// engine's state is static, which is why the assembly turns off parallel runs.
/// </summary>
public class JobTests : System.IDisposable
{
	readonly List<string> log = new List<string>();

	public JobTests()
	{
		Host.Build();
		// logMessageReceived is static, so Dispose must unsubscribe; otherwise later tests would
		// also write into this list.
		Application.logMessageReceived += log.Add;
	}

	public void Dispose()
	{
		Application.logMessageReceived -= log.Add;
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// A Renderer's enabled flag wins, and a Canvas's flag is the fallback. Active state is not
	/// checked, unlike Host.Shown, and an object with neither component throws.
	/// </summary>
	static bool Shown(string name) => Find(name).GetComponent<Renderer>()?.enabled ?? Find(name).GetComponent<Canvas>().enabled;

	static VideoPlayer Player(string name) => Find(name).GetComponent<VideoPlayer>();

	static TargetManager Target(int number) => Find("ImageTarget" + number).GetComponent<TargetManager>();

	[Fact]
	public void Job01_TrackingFoundShowsContentAndIgnoresOtherTargets()
	{
		// The first frame runs Start, so the scripts are set up before tracking is sent.
		Run("frames 1", "send ImageTarget2 OnTrackingFound");
		Assert.True(Shown("Globe") && Shown("StatueButton") && Shown("ScreenButton"));
		Assert.False(Shown("Statue") || Shown("Scanning"));
		// Found content snaps to its target: Content2 must stand at (2, 0, 5).
		Assert.Equal(Find("ImageTarget2").transform.position, Find("Content2").transform.position);

		// While target 2 holds the active tag, target 1's found and lost events change nothing.
		Run("send ImageTarget1 OnTrackingFound", "send ImageTarget1 OnTrackingLost");
		Assert.False(Shown("Intro") || Shown("Scanning"));
		Assert.Equal("Target2", GlobalARManager.st_ActiveTag);
	}

	[Fact]
	public void Job02_ForceFocusKeepsContentPinnedToScreen()
	{
		// With forced focus, losing the target moves Content2 to ScreenAnchor at (0, 0, 1) and
		// keeps it shown, with no Scanning canvas.
		Run("frames 1", "send ImageTarget2 OnTrackingFound", "send ImageTarget2 OnTrackingLost", "frames 1");
		Assert.True(Shown("Globe"));
		Assert.False(Shown("Scanning"));
		Assert.Equal(Find("ScreenAnchor").transform.position, Find("Content2").transform.position);
	}

	[Fact]
	public void Job03_IntroVideoPlaysBeforeContent()
	{
		Run("frames 1", "send ImageTarget1 OnTrackingFound");
		Assert.True(Shown("Intro") && Player("Intro").isPlaying);
		Assert.False(Shown("Model") || Shown("VideoButton"));

		Run("send ImageTarget1 OnTrackingLost");
		Assert.False(Shown("Intro") || Player("Intro").isPlaying);
		Assert.True(Shown("Scanning"));

		// The intro has 60 frames and moves one frame per engine frame, so after "frames 60" it
		// has ended and the content and buttons appear.
		Run("send ImageTarget1 OnTrackingFound", "frames 60");
		Assert.False(Shown("Intro"));
		Assert.True(Shown("Model") && Shown("VideoButton") && Shown("InfoButton") && Shown("WebButton") && Shown("ReplayButton"));

		Run("send ImageTarget1 AugmentedContentButtonPressed 1", "send ImageTarget1 OnTrackingLost");
		Assert.False(Shown("Model") || Shown("Video") || Shown("InfoButton") || Shown("ReplayButton") || Player("Video").isPlaying);
		Assert.True(Shown("Scanning"));

		Host.Build();
		// The intro gets an activation button created at the root, not under the target, to show
		// that found and lost still switch it.
		Target(1).auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas = new GameObject("IntroButton").AddComponent<Canvas>().transform;
		Run("frames 1", "send ImageTarget1 OnTrackingFound");
		Assert.True(Shown("IntroButton"));
		Run("send ImageTarget1 OnTrackingLost");
		Assert.False(Shown("IntroButton"));
	}

	[Fact]
	public void Job04_ReplayIntroRestartsItNowOrAtNextFound()
	{
		// Seventy frames let the intro end and the content appear; ReplayIntroVideo then restarts
		// it at frame 0 and hides the content again.
		Run("frames 1", "send ImageTarget1 OnTrackingFound", "frames 70", "send ImageTarget1 ReplayIntroVideo");
		Assert.True(Shown("Intro") && Player("Intro").isPlaying);
		Assert.Equal(0, Player("Intro").frame);
		Assert.False(Shown("Model"));

		// Replay asked for while the target is lost shows nothing until the next found, which then
		// starts the intro at frame 0.
		Run("frames 70", "send ImageTarget1 OnTrackingLost", "send ImageTarget1 ReplayIntroVideo");
		Assert.False(Shown("Intro") || Shown("Model"));
		Run("send ImageTarget1 OnTrackingFound");
		Assert.True(Shown("Intro") && Player("Intro").isPlaying);
		Assert.Equal(0, Player("Intro").frame);
	}

	[Fact]
	public void Job05_ContentButtonsFollowTheirModes()
	{
		// Button 2 is Info, in ToggleAndStay mode with a clip, so pressing it shows Info and plays
		// that clip.
		Run("frames 1", "send ImageTarget1 OnTrackingFound", "frames 60", "send ImageTarget1 AugmentedContentButtonPressed 2");
		Assert.True(Shown("Info"));
		Assert.True(Target(1).auco_Array[2].as_AudioButtonPlayback.isPlaying);

		// The Video entry closes all other content and hides its own button, so Info and its sound
		// go and as_AudioButtonPlayback becomes null.
		Run("send ImageTarget1 AugmentedContentButtonPressed 1");
		Assert.True(Shown("Video") && Player("Video").isPlaying);
		Assert.False(Shown("VideoButton") || Shown("Info") || Shown("Model"));
		Assert.Null(Target(1).auco_Array[2].as_AudioButtonPlayback);

		Run("send ImageTarget1 AugmentedContentButtonPressed 2", "send ImageTarget1 AugmentedContentButtonPressed 2");
		Assert.False(Shown("Info"));
		// The one AudioSource left is the target's own, so two Info presses leave no extra source
		// behind.
		Assert.Single(Find("ImageTarget1").transform.GetComponentsInChildren<AudioSource>(true));

		Run("send ImageTarget1 AugmentedContentButtonPressed 3");
		Assert.Contains("Application.OpenURL https://example.org", log);
		log.Clear();
		Target(1).auco_Array[3].st_OpenURL = string.Empty;
		Run("send ImageTarget1 AugmentedContentButtonPressed 3");
		// An empty URL logs only this error, with no OpenURL line.
		Assert.Equal(new[] { "Error: Open Link URL not found! Fill in an URL." }, log);

		Run("send ImageTarget2 AugmentedContentButtonPressed 2");
		Assert.True(Shown("ScreenVideo") && Player("ScreenVideo").isPlaying);

		// After a rebuild, ScreenVideo as ToggleAndStay without autoplay, pressed twice, ends
		// hidden and not playing.
		Host.Build();
		Target(2).auco_Array[2].e_AugmentedContent_ButtonMode = ButtonMode.ToggleAndStay;
		Target(2).auco_Array[2].b_AutoplayVideo = false;
		Run("frames 1", "send ImageTarget2 AugmentedContentButtonPressed 2", "send ImageTarget2 AugmentedContentButtonPressed 2");
		Assert.False(Shown("ScreenVideo") || Player("ScreenVideo").isPlaying);
	}

	[Fact]
	public void Job06_CloseButtonResetsContent()
	{
		Run("frames 1", "send ImageTarget1 OnTrackingFound", "frames 60");
		Run("send ImageTarget1 AugmentedContentButtonPressed 1", "send ImageTarget1 AugmentedContentButtonPressed 2");
		AudioSource sound = Find("ImageTarget1").GetComponent<AudioSource>();
		// Pausing first makes isPlaying afterwards prove that the close button started the press
		// clip.
		sound.Pause();

		Run("send ImageTarget1 CloseButtonPressed");
		Assert.False(Shown("Video") || Shown("Info") || Player("Video").isPlaying);
		Assert.True(Shown("VideoButton"));
		Assert.Null(Target(1).auco_Array[2].as_AudioButtonPlayback);
		Assert.True(sound.isPlaying);
		Assert.Same(Target(1).ac_ButtonPressed, sound.clip);
	}

	[Fact]
	public void Job07_HorizontalSwipeClosesUnlessDragging()
	{
		// A mostly vertical swipe (20, 50) leaves Info open; the mostly horizontal one (-50, 20)
		// closes it and plays the swipe clip.
		Run("frames 1", "send ImageTarget1 OnTrackingFound", "frames 60", "send ImageTarget1 AugmentedContentButtonPressed 2", "swipe 20 50");
		Assert.True(Shown("Info"));
		Run("swipe -50 20");
		Assert.False(Shown("Info"));
		Assert.Same(Target(1).ac_ScreenSwipe, Find("ImageTarget1").GetComponent<AudioSource>().clip);

		// A swipe during a drag on Model is ignored, and so is one right after OnMouseUp. Only
		// after another frame does a swipe close Info.
		Run("send ImageTarget1 AugmentedContentButtonPressed 2", "send Model OnMouseDown", "swipe 50 0", "send Model OnMouseUp", "swipe 50 0");
		Assert.True(Shown("Info"));
		Run("frames 1", "swipe 50 0");
		Assert.False(Shown("Info"));

		// A swipe during a replayed intro closes it without bringing back VideoButton.
		Run("send ImageTarget1 ReplayIntroVideo", "swipe 50 0");
		Assert.False(Shown("Intro") || Player("Intro").isPlaying || Shown("VideoButton"));
	}

	[Fact]
	public void Job08_OpenURLFallsBackUnlessTheAppLeft()
	{
		Run("frames 1");
		log.Clear();
		// No fallback appears within 25 frames but one does by 35, that is, between about 0.83 s
		// and 1.17 s.
		Run("send ImageTarget1 OpenURL https://example.org/a", "frames 25");
		Assert.Equal(new[] { "Application.OpenURL https://example.org/a" }, log);
		Run("frames 10");
		Assert.Equal("Application.OpenURL https://www.google.com", log.Last());

		log.Clear();
		// A pause within ten frames means the app left, so 40 more frames bring no fallback.
		Run("send ImageTarget1 OpenURL https://example.org/b", "frames 10", "send ImageTarget1 OnApplicationPause true", "frames 40");
		Assert.Equal(new[] { "Application.OpenURL https://example.org/b" }, log);
	}

	[Fact]
	public void Job09_MenuToggles()
	{
		GameObject menu = Find("Menu");
		// The menu starts active; target 1 hides it and target 2 shows it again, since they share
		// it.
		Run("frames 1", "send ImageTarget1 EnableDisableMenu");
		Assert.False(menu.activeSelf);
		Run("send ImageTarget2 EnableDisableMenu");
		Assert.True(menu.activeSelf);
	}

	[Fact]
	public void Job10_DragAppliesTorque()
	{
		// The Statue is given a one-finger mode although it has no Rigidbody, which makes Start
		// log the error checked at the end.
		Target(2).auco_Array[1].e_ObjectRotationMode = ObjectRotationMode.OneFingerOneAxis;
		// One drag with Mouse X at 1 about the y axis leaves (0, -20, 0), added at once by the
		// stub's AddTorque.
		Run("frames 1", "send Model OnMouseDown", "mouse 1 0", "send Model OnMouseDrag", "send Model OnMouseUp");
		Assert.Equal(new Vector3(0, -20, 0), Find("Model").GetComponent<Rigidbody>().angularVelocity);

		// Globe gets no OnMouseDown. Its first drag still reads Mouse X 1, since axes keep their
		// values; the vector is the sum of both drags.
		Run("send Globe OnMouseDrag", "mouse 0 1", "send Globe OnMouseDrag");
		Assert.Equal(new Vector3(20, 0, -20), Find("Globe").GetComponent<Rigidbody>().angularVelocity);

		Assert.Contains(log, line => line.StartsWith("Error: PhysicsRotator needs a rigidbody"));
	}

	[Fact]
	public void Job11_TwoFingerComponentsAreAddedAtStart()
	{
		Run("frames 1");
		Camera camera = Find("ARCamera").GetComponent<Camera>();
		LeanRotate rotate = Find("Statue").GetComponent<LeanRotate>();
		// ARCamera holds the MainCamera tag, so it is the camera the Lean components get.
		Assert.Same(camera, rotate.Camera);
		Assert.Equal(Target(2).auco_Array[1].v3_ObjectRotationAxis, rotate.RotateAxis);
		Assert.Same(camera, Find("Model").GetComponent<LeanScale>().Camera);
		// Globe has no b_ScaleObject, so it gets no LeanScale.
		Assert.Null(Find("Globe").GetComponent<LeanScale>());
	}

	[Fact]
	public void Job12_SpinnerTurns()
	{
		Run("frames 1");
		RectTransform spinner = Find("Spinner").GetComponent<RectTransform>();
		float before = spinner.rotation.eulerAngles.z;
		Run("frames 30");
		// Thirty frames of 1/30 s add 260 degrees, wrapped into 0..360: from 300 the angle must
		// read 200, within 0.01.
		Assert.Equal((before + 260) % 360, spinner.rotation.eulerAngles.z, 0.01);
	}

	[Fact]
	public void Job13_OrientationIsReappliedThenUnlocked()
	{
		Run("frames 1");
		// Clear set Portrait without logging, so these three lines all come from the scripts'
		// first frame.
		Assert.Equal(new[] { "Screen.orientation = LandscapeLeft", "Screen.orientation = Portrait", "Screen.orientation = AutoRotation" }, log);

		Host.Build();
		Screen.orientation = ScreenOrientation.Unknown;
		// Setting Unknown logs a line of its own, so the list is cleared before the frame.
		log.Clear();
		Run("frames 1");
		Assert.Equal(new[] { "Error: ScreenOrientation is unknown!", "Screen.orientation = AutoRotation" }, log);
	}

	[Fact]
	public void Job14_LoadSceneShowsLoadingCanvas()
	{
		Run("frames 1");
		Assert.False(Shown("Loading"));
		Run("send Loader LoadScene Level2");
		Assert.True(Shown("Loading"));
		Assert.Contains("SceneManager.LoadSceneAsync Level2 Single", log);
	}

	[Fact]
	public void Job15_ExitQuits()
	{
		bool quit = false;
		System.Action quitting = () => quit = true;
		Application.quitting += quitting;
		Run("frames 1", "send Menu ExitApplication");
		// Unsubscribing before the assert keeps a failing test from leaving the handler on the
		// static event.
		Application.quitting -= quitting;
		Assert.True(quit);
	}

	[Fact]
	public void Job16_ScreenSpaceVideoPlaysPausesAndCloses()
	{
		ScreenSpaceVideoPlayer screen = Find("ScreenVideo").GetComponent<ScreenSpaceVideoPlayer>();
		RawImage image = Find("ScreenVideo").GetComponent<RawImage>();
		// Showing and playing hides the button canvas and hands the player's prepared texture to
		// the RawImage.
		Run("frames 1", "send ScreenVideo ShowVideo", "send ScreenVideo PlayPause");
		Assert.False(Find("ScreenVideoButtons").activeSelf);
		Assert.True(Player("ScreenVideo").isPlaying);
		Assert.Same(Player("ScreenVideo").texture, image.texture);
		Assert.NotNull(image.texture);

		Run("send ScreenVideo PlayPause");
		Assert.False(Player("ScreenVideo").isPlaying);
		// While paused the replay icon is fully opaque; 30 frames of playing bring it to 0.
		Assert.Equal(1, screen.img_RePlay.color.a);
		Run("send ScreenVideo PlayPause", "frames 30");
		Assert.Equal(0, screen.img_RePlay.color.a);

		Run("frames 30");
		// Thirty more frames bring the video to 60, its frameCount. The end event then sets it
		// back to frame 0 and shows the icon again.
		Assert.Equal(0, Player("ScreenVideo").frame);
		Assert.Equal(1, screen.img_RePlay.color.a);

		Run("send ScreenVideo CloseVideo");
		// Closing puts the render texture back on the image, shows the buttons and deactivates the
		// video object.
		Assert.Same(screen.rt_renderTexture, image.texture);
		Assert.True(Find("ScreenVideoButtons").activeSelf);
		Assert.False(Find("ScreenVideo").activeSelf);
	}
}

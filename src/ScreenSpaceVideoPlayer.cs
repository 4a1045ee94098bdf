/*
 * Plays a clip on a RawImage. ShowVideo swaps the button canvas for the video object. PlayPause
 * prepares and starts the clip on its first call, then toggles pause on later calls. CloseVideo
 * pauses, rewinds and puts the render texture back on the screen. Start must run first, because it
 * looks up the components and hooks the end-of-clip event. firstRun and isPaused select the
 * PlayPause path. firstRun is never set back to true, so later calls resume instead of preparing
 * again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class ScreenSpaceVideoPlayer : MonoBehaviour
{
	public GameObject go_Video;
	public GameObject go_ButtonCanvas;
	public RenderTexture rt_renderTexture;
	public Sprite sp_PlayIcon;
	public Sprite sp_ReplayIcon;
	public Image img_RePlay;

	private RawImage ri_VideoScreen;
	private VideoPlayer vp_video;
	private AudioSource as_video;
	private bool isPaused;
	private bool firstRun = true;

	// Use this for initialization
	void Start()
	{
		ri_VideoScreen = GetComponent<RawImage>();
		vp_video = gameObject.GetComponent<VideoPlayer>();
		as_video = gameObject.GetComponent<AudioSource>();
		// When the clip ends, playback is reset to frame 0, the replay icon is shown, and the
		// state is marked paused, so the next PlayPause resumes from the start.
		vp_video.loopPointReached += RewindVideo;
	}
	
	public void ShowVideo()
	{
		go_Video.SetActive(true);
		go_ButtonCanvas.SetActive(false);
	}	

	public void CloseVideo()
	{
		go_ButtonCanvas.SetActive(true);
		vp_video.Pause();
		as_video.Pause();
		isPaused = true;
		RewindVideo(vp_video);
		// Replaces the video texture assigned in playVideo.
		ri_VideoScreen.texture = rt_renderTexture;
		go_Video.SetActive(false);
	}

	private void RewindVideo(VideoPlayer player)
	{
		vp_video.frame = 0;
		// Alpha 1 shows the replay icon and alpha 0 hides it.
		img_RePlay.color = new Color(1,1,1,1);
		isPaused = true;
	}

	IEnumerator playVideo()
	{
		img_RePlay.color = new Color(1, 1, 1, 0);
		firstRun = false;

		//We want to play from video clip not from url
		vp_video.source = VideoSource.VideoClip;

		//We want to play back audio through our Audio source
		vp_video.audioOutputMode = VideoAudioOutputMode.AudioSource;

		vp_video.EnableAudioTrack(0, true);
		vp_video.SetTargetAudioSource(0, as_video);

		//Wait until video is prepared
		vp_video.Prepare();
		// Yields once per frame until preparation finishes.
		while (!vp_video.isPrepared)
		{
			yield return null;
		}

		ri_VideoScreen.texture = vp_video.texture;
		vp_video.Play();
		as_video.Play();
	}

	public bool IsPlaying()
	{
		// True only after the first playback has started and while it is not paused.
		if (!firstRun && !isPaused)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void PlayPause()
	{
		if (!firstRun && !isPaused)
		{
			vp_video.Pause();
			as_video.Pause();
			img_RePlay.color = new Color(1, 1, 1, 1);
			isPaused = true;
		}
		else if (!firstRun && isPaused)
		{
			vp_video.Play();
			as_video.Play();
			img_RePlay.color = new Color(0, 0, 0, 0);
			isPaused = false;
		}
		else
		{
			// Taken while firstRun is true. After the coroutine sets it false, isPaused decides
			// the next call.
			StartCoroutine(playVideo());
		}
	}
}

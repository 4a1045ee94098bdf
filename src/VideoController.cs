using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// is a custom VideoPlayer for Augmented Reality applications
/// </summary>
public class VideoController : MonoBehaviour
{
	public void Play()
	{
		GetComponent<VideoPlayer>().Play();
	}

	public void Pause()
	{
		GetComponent<VideoPlayer>().Pause();
	}
}

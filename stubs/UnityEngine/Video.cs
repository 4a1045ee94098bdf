// A plain stand-in for Unity's VideoPlayer, written from what src/ and the example call. It decodes
// and plays no sound: the host sets frameCount, and a playing player moves on one frame per engine frame.
namespace UnityEngine.Video
{
	public enum VideoSource
	{
		VideoClip
	}

	public enum VideoAudioOutputMode
	{
		AudioSource
	}

	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		public event EventHandler loopPointReached;
		public long frame;
		public ulong frameCount;
		public VideoSource source;
		public VideoAudioOutputMode audioOutputMode;
		public bool isPlaying { get; private set; }
		public bool isPrepared { get; private set; }
		public Texture texture { get; private set; }

		public void EnableAudioTrack(ushort trackIndex, bool enabled)
		{
		}

		public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
		{
		}

		public void Prepare()
		{
			texture = new Texture();
			isPrepared = true;
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		/// <summary>
		/// At the end the player raises loopPointReached and stops.
		/// </summary>
		internal void NextFrame()
		{
			if (isPlaying && ++frame >= (long)frameCount)
			{
				isPlaying = false;
				loopPointReached?.Invoke(this);
			}
		}
	}
}

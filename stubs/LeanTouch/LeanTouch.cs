// A plain stand-in for Lean Touch, written from what src/ and the example call. No touches are read:
// the host raises OnFingerSwipe, and LeanRotate and LeanScale only hold their settings.
using System;
using UnityEngine;

namespace Lean.Touch
{
	public static class LeanTouch
	{
		public static Action<LeanFinger> OnFingerSwipe;
	}

	public class LeanFinger
	{
		public Vector2 SwipeScreenDelta;
	}

	public class LeanRotate : MonoBehaviour
	{
		public Camera Camera;
		public Vector3 RotateAxis;
	}

	public class LeanScale : MonoBehaviour
	{
		public Camera Camera;
	}
}

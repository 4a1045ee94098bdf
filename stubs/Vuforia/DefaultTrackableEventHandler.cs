// A plain stand-in for Vuforia's trackable event handler, written from what src/ calls. Nothing is
// tracked here: the host plays the tracker and sends OnTrackingFound and OnTrackingLost.
using UnityEngine;

namespace Vuforia
{
	public class DefaultTrackableEventHandler : MonoBehaviour
	{
		protected virtual void Start()
		{
		}

		protected virtual void OnTrackingFound()
		{
		}

		protected virtual void OnTrackingLost()
		{
		}
	}
}

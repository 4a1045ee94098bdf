/*
 * On start, sets the screen orientation to another value and then back to the one it had. It then
 * unlocks rotation only when b_AutoRotation is set. Both branches run the same orientation checks,
 * and the only difference is the final AutoRotation assignment.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenOrientator : MonoBehaviour
{
	public Boolean b_AutoRotation;

	void Start()
	{
		if(b_AutoRotation)
		{
			// Each portrait case switches to LandscapeLeft and back, and each landscape case
			// switches to Portrait and back. The value left locked is therefore the one read at
			// start.
			if (Screen.orientation == ScreenOrientation.Portrait)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				Screen.orientation = ScreenOrientation.Portrait;
			}
			else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			}
			else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.Portrait;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else if (Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.Portrait;
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			else if (Screen.orientation == ScreenOrientation.Unknown)
			{
				// With an Unknown orientation, only an error is logged and no flip is made.
				Debug.LogError("ScreenOrientation is unknown!");
			}
			else
			{
				// Any value not listed above lands here, including AutoRotation itself.
				Debug.LogError("ScreenOrientation not found!");
			}

			// Runs even after an error was logged above, so rotation is unlocked in every case.
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		else
		{
			// Without auto rotation, the orientation stays locked to the value restored by the
			// flip.
			if (Screen.orientation == ScreenOrientation.Portrait)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				Screen.orientation = ScreenOrientation.Portrait;
			}
			else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			}
			else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.Portrait;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else if (Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.Portrait;
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			else if (Screen.orientation == ScreenOrientation.Unknown)
			{
				Debug.LogError("ScreenOrientation is unknown!");
			}
			else
			{
				Debug.LogError("ScreenOrientation not found!");
			}
		}
	}
}

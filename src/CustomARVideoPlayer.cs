using UnityEngine;

/// <summary>
/// is a custom VideoPlayer for Augmented Reality applications
/// </summary>
public class CustomARVideoPlayer
{
}

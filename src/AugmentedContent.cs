/*
 * A serializable settings record for one piece of augmented content, holding no logic of its own.
 * It names the content transform, an optional button canvas that activates it, and per-type
 * options for buttons, video, 3D rotation and scaling, links, tweets and audio. The last two
 * fields are runtime values kept out of the Inspector.
 */
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these values and show them as nested entries, for example in an
/// array on a component.
/// </summary>
[System.Serializable]
public class AugmentedContent
{
	[Tooltip("Optional: Name it for a better overview in the Inspector. TIP: Add the array index at the end like: Image [0]")]
    public string ContentName;

	[Tooltip("The content ( e.g. image, 3D object or video ) group you want to display.")]
	public Transform t_AugmentedContent;

	[Tooltip("The CANVAS of the button to activate this content. Leave empty to automatically activate ( trigger on target found ) this content.")]
	public Transform t_AugmentedContent_ActivationButtonCanvas;

	[Tooltip("The button behavior when it is pressed.")]
	public ButtonMode e_AugmentedContent_ButtonMode;

	[Tooltip("Do you want this video to automatically start playback when it is activated ?")]
	public bool b_AutoplayVideo;

	[Tooltip("The rotation behavior mode of this 3D object.")]
	public ObjectRotationMode e_ObjectRotationMode;

	[Tooltip("If the rotation is set to one axis mode you can set the axis here.")]
	public Vector3 v3_ObjectRotationAxis = Vector3.right;

	[Tooltip("Can you disable this specific content with a swipe ?")]
	public bool b_CloseOnInteraction = true;

	[Tooltip("Do you want to scale the 3D object ( or image ) with two fingers ?")]
	public bool b_ScaleObject;

	[Tooltip("The URL this button will open. Facebook: App or Website")]
	public string st_OpenURL;

	[Tooltip("The Twitter text that will be posted.")]
	public string st_Tweet;

	[Tooltip("The audio file that is played back when the button is pressed.")]
	public AudioClip ac_AudioButtonPlayback;

	[Tooltip("Do you want to close all other content when this button is clicked ?")]
	public bool b_CloseAllOtherContentOnInteraction;

	/// <summary>
	/// HideInInspector keeps these public fields serialized but out of the Inspector.
	/// </summary>
	[HideInInspector]
	public AudioSource as_AudioButtonPlayback;

	[HideInInspector]
	public bool b_ButtonToggle;
}

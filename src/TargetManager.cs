/*
 * Shows and hides augmented content for one tracked image target in response to target found and
 * lost events, button presses and horizontal swipes. Start hides everything and adds rotation and
 * scale components. OnTrackingFound moves the content root to the target pose and reveals either
 * the content array or, in VideoToContent mode, only the intro video; when that video ends, the
 * mode switches to None and the found event is replayed. Visibility is switched through renderers,
 * colliders and canvases, and static GlobalARManager flags decide which found and lost events are
 * acted on. With forced focus, content stays visible after loss and Update holds it at a fixed
 * pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;
using Lean.Touch;

public class TargetManager : DefaultTrackableEventHandler
{
    /// <summary>
    /// Static, so it is shared by every TargetManager in the scene; while true, OnFingerSwipe
    /// ignores all swipes.
    /// </summary>
    public static bool b_SwipeDisabledGlobally;

    [Header("Augmented Content:")]
    public AugmentedContent[] auco_Array;

    [Header("Sequence Settings:")]
    public SequenceMode e_SequenceMode = SequenceMode.None;
    /// <summary>
    /// Its t_AugmentedContent must carry a VideoPlayer, since Start, SkipToVideoEnd and
    /// ReplayIntroVideo fetch one with GetComponent and use it directly.
    /// </summary>
    public AugmentedContent auco_StartVideoContent;
    public Transform t_ReplayIntroVideoButton;

    [Header("Sound Settings:")]
    public AudioClip ac_ButtonPressed;
    public AudioClip ac_ScreenSwipe;

    [Header("Focus Settings:")]
    public bool b_ForceFocusToScreen;
    /// <summary>
    /// Root of the shown content. It is moved to t_TargetFound's pose on found, and held at
    /// t_TargetLost's pose while forced focus keeps it visible without tracking.
    /// </summary>
    public Transform t_ARContent;
    public Transform t_TargetFound;
    public Transform t_TargetLost;

    private GlobalARManager s_globalARManager;
    private AudioSource as_genericEventSound;
    /// <summary>
    /// True between this target's found and lost events, as far as those events pass the
    /// GlobalARManager guards.
    /// </summary>
    private bool b_TrackingFound;
    /// <summary>
    /// Set once content is revealed with forced focus on. While it is set, tracking lost leaves
    /// content visible and a later found skips re-enabling it; only ReplayIntroVideo clears it.
    /// </summary>
    private bool b_ForcedTrackingFound;
    public GameObject go_Menu;
    /// <summary>
    /// Set by OnApplicationPause so OpenPage can tell whether opening a URL moved the app to the
    /// background.
    /// </summary>
    private bool leftApp;

    #region Events
    private void Awake()
    {
        // Cached once; OnTrackingFound, OnTrackingLost and ReplayIntroVideo report to this
        // instance.
        s_globalARManager = GameObject.FindObjectOfType<GlobalARManager>();
        // Shared source for both button and swipe sounds, so an AudioSource must sit on this
        // GameObject.
        as_genericEventSound = GetComponent<AudioSource>();
    }

    protected override void Start()
    {
        base.Start();

        // Add swipe listener function
        LeanTouch.OnFingerSwipe += OnFingerSwipe;

        // If Intro Video is assigned, listen for end of video event
        if (auco_StartVideoContent != null && auco_StartVideoContent.t_AugmentedContent != null)
        {
            // When the intro clip reaches its end, IntroVideoHasEnded swaps to the regular
            // content; OnDestroy unsubscribes under the same guard.
            auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoPlayer>().loopPointReached += IntroVideoHasEnded;
        }

        // If a Replay Intro Video button is linked, switch it off by default
        if (t_ReplayIntroVideoButton != null)
        {
            HandleVisiblility(t_ReplayIntroVideoButton, false);
        }

        // Switch off all content by default
        if (auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas != null)
        {
            HandleVisiblility(auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas, false);
        }
        if (auco_StartVideoContent.t_AugmentedContent != null)
        {
            HandleVisiblility(auco_StartVideoContent.t_AugmentedContent, false);
        }

        // Every entry starts hidden; its button canvas or content is shown later by
        // OnTrackingFound or a button press.
        foreach (AugmentedContent auco_element in this.auco_Array)
        {
            if (auco_element.t_AugmentedContent_ActivationButtonCanvas != null)
            {
                HandleVisiblility(auco_element.t_AugmentedContent_ActivationButtonCanvas, false);
            }
            if (auco_element.t_AugmentedContent != null)
            {
                HandleVisiblility(auco_element.t_AugmentedContent, false);

                // Interaction components are added at runtime from the entry's settings:
                // PhysicsRotator for the one-finger modes, LeanRotate about the entry's axis for
                // two fingers; any other mode adds no rotator.
                if (auco_element.e_ObjectRotationMode == ObjectRotationMode.OneFingerOneAxis)
                {
                    PhysicsRotator rot = auco_element.t_AugmentedContent.gameObject.AddComponent<PhysicsRotator>();
                    rot.e_ObjectRotationMode = auco_element.e_ObjectRotationMode;
                    rot.v3_RotationAxis = auco_element.v3_ObjectRotationAxis;
                }
                else if (auco_element.e_ObjectRotationMode == ObjectRotationMode.OneFingerAllAxis)
                {
                    PhysicsRotator rot = auco_element.t_AugmentedContent.gameObject.AddComponent<PhysicsRotator>();                    
                    rot.e_ObjectRotationMode = auco_element.e_ObjectRotationMode;
                }
                else if (auco_element.e_ObjectRotationMode == ObjectRotationMode.TwoFingersOneAxis)
                {
                    LeanRotate rot = auco_element.t_AugmentedContent.gameObject.AddComponent<LeanRotate>();
                    rot.Camera = Camera.main;
                    rot.RotateAxis = auco_element.v3_ObjectRotationAxis;
                }

                // LeanScale is added independently of the rotation mode, so one object can both
                // rotate and scale.
                if (auco_element.b_ScaleObject)
                {
                    LeanScale scale = auco_element.t_AugmentedContent.gameObject.AddComponent<LeanScale>();
                    scale.Camera = Camera.main;
                }
            }            
        }
    }

    protected override void OnTrackingFound()
    {
        // Acts only when the global manager reports no target as tracked, so a second target found
        // while another is active is ignored.
        if (GlobalARManager.b_IsTracking == false)
        {
            b_TrackingFound = true;
            // The pose is copied on every accepted found, even under forced focus, so content
            // snaps back from the lost pose onto the target.
            t_ARContent.position = t_TargetFound.position;
            t_ARContent.rotation = t_TargetFound.rotation;

            if (e_SequenceMode == SequenceMode.None)
            {
                // Under forced focus the content is already visible from an earlier found, so it
                // is not enabled again.
                if (b_ForcedTrackingFound == false)
                {
                    if (t_ReplayIntroVideoButton != null)
                    {
                        HandleVisiblility(t_ReplayIntroVideoButton, true);
                    }

                    // Enable items that should be switched on with target found
                    foreach (AugmentedContent auco_element in auco_Array)
                    {
                        // An entry with an activation canvas shows only its button, and its
                        // content waits for AugmentedContentButtonPressed; an entry without a
                        // canvas shows its content directly and may autoplay.
                        if (auco_element.t_AugmentedContent_ActivationButtonCanvas != null)
                        {
                            HandleVisiblility(auco_element.t_AugmentedContent_ActivationButtonCanvas, true);
                        }
                        else if (auco_element.t_AugmentedContent != null)
                        {
                            HandleVisiblility(auco_element.t_AugmentedContent, true);
                            if (auco_element.b_AutoplayVideo)
                            {
                                VideoController vidc = auco_element.t_AugmentedContent.GetComponent<VideoController>();
                                if (vidc != null)
                                {
                                    vidc.Play();
                                }
                            }
                        }
                    }

                    // Once set, later lost events keep this content on screen.
                    if (b_ForceFocusToScreen == true)
                    {
                        b_ForcedTrackingFound = true;
                    }
                }
            }
            else if (e_SequenceMode == SequenceMode.VideoToContent)
            {
                // Only the intro entry is shown here; the array content appears after
                // IntroVideoHasEnded switches the mode.
                if (auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas != null)
                {
                    HandleVisiblility(auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas, true);
                }
                else if (auco_StartVideoContent.t_AugmentedContent != null)
                {
                    HandleVisiblility(auco_StartVideoContent.t_AugmentedContent, true);
                    if (auco_StartVideoContent.b_AutoplayVideo)
                    {
                        VideoController vidc = auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoController>();
                        if (vidc != null)
                        {
                            vidc.Play();
                        }
                    }
                }
            }

            // Passes this GameObject's tag, which OnTrackingLost later compares with
            // GlobalARManager.st_ActiveTag.
            s_globalARManager.OnTrackingFound(this.gameObject.tag);
        }
    }

    protected override void OnTrackingLost()
    {
        // Acts only if a target is tracked and it is this one, matched by tag; a lost event from
        // any other target is ignored.
        if (GlobalARManager.b_IsTracking == true && GlobalARManager.st_ActiveTag == this.gameObject.tag)
        {
            b_TrackingFound = false;
            if (e_SequenceMode == SequenceMode.None)
            {
                if (b_ForcedTrackingFound == false)
                {
                    // Under forced focus the content stays visible and Update holds it at the lost
                    // pose instead.
                    SwitchOffContent();
                }
            }
            else if (e_SequenceMode == SequenceMode.VideoToContent)
            {
                if (auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas != null)
                {
                    HandleVisiblility(auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas, false);
                }
                if (auco_StartVideoContent.t_AugmentedContent != null)
                {
                    HandleVisiblility(auco_StartVideoContent.t_AugmentedContent, false);
                    // The intro video is paused, not stopped, so it keeps its frame until
                    // ReplayIntroVideo rewinds it to 0.
                    VideoController vidc = auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoController>();
                    if (vidc != null)
                    {
                        vidc.Pause();
                    }
                }
            }

            // The forced flag is passed on, so GlobalARManager receives whether content is still
            // being kept on screen.
            s_globalARManager.OnTrackingLost(b_ForcedTrackingFound);
        }
    }
    #endregion

    #region Target Found/Lost Functions
    /// <summary>
    /// Hides the replay button and every entry, resets toggles so ToggleAndStay buttons start from
    /// off, pauses videos and removes audio sources created by button presses.
    /// </summary>
    private void SwitchOffContent()
    {
        if (t_ReplayIntroVideoButton != null)
        {
            HandleVisiblility(t_ReplayIntroVideoButton, false);
        }

        foreach (AugmentedContent auco_element in auco_Array)
        {
            if (auco_element.t_AugmentedContent_ActivationButtonCanvas != null)
            {
                HandleVisiblility(auco_element.t_AugmentedContent_ActivationButtonCanvas, false);
                auco_element.b_ButtonToggle = false;
            }

            if (auco_element.t_AugmentedContent != null)
            {
                HandleVisiblility(auco_element.t_AugmentedContent, false);
                VideoController vidc = auco_element.t_AugmentedContent.GetComponent<VideoController>();
                if (vidc != null)
                {
                    vidc.Pause();
                }
            }

            if (auco_element.as_AudioButtonPlayback != null)
            {
                // Destroying the component, rather than stopping it, makes the next button press
                // create a fresh source.
                Destroy(auco_element.as_AudioButtonPlayback);
                auco_element.as_AudioButtonPlayback = null;
            }
        }
    }

    /// <summary>
    /// Works on the whole hierarchy, including inactive children through the true argument.
    /// GameObjects stay active, so their scripts such as video players keep running, while disabled
    /// colliders also stop hidden content from being hit by raycasts.
    /// </summary>
    private void HandleVisiblility(Transform augmentedContent_t, bool show_b)
    {
        Renderer[] ren_Array = augmentedContent_t.GetComponentsInChildren<Renderer>(true);
        Collider[] col_Array = augmentedContent_t.GetComponentsInChildren<Collider>(true);
        Canvas[] can_Array = augmentedContent_t.GetComponentsInChildren<Canvas>(true);
        foreach (Renderer ren in ren_Array)
        {
            ren.enabled = show_b;
        }
        foreach (Collider col in col_Array)
        {
            col.enabled = show_b;
        }
        foreach (Canvas can in can_Array)
        {
            can.enabled = show_b;
        }
    }
    #endregion

    #region Video Functions
    private void SkipToVideoEnd()
    {
        // Jumps 100 frames before the end; for a 1000-frame clip the frame becomes 900.
        auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoPlayer>().frame = (long)auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoPlayer>().frameCount - 100;
    }

    /// <summary>
    /// Replays lost and found around a mode switch: lost hides and pauses the intro, then found in
    /// None mode reveals the array content. Each call still passes through its GlobalARManager
    /// guard, so the swap depends on the global tracking state at that moment.
    /// </summary>
    public void IntroVideoHasEnded(VideoPlayer player)
    {
        OnTrackingLost();
        e_SequenceMode = SequenceMode.None;
        OnTrackingFound();
    }

    public void ReplayIntroVideo()
    {
        // If target is already found, fake scripted target lost event to simulate Target Found event on Video to AR sequence
        if (GlobalARManager.b_IsTracking == true)
        {
            // Cleared so the scripted lost event hides content even under forced focus, and the
            // following found reveals it again.
            b_ForcedTrackingFound = false;

            OnTrackingLost();
            e_SequenceMode = SequenceMode.VideoToContent;
            // Rewound so the replayed found event shows the intro from its first frame.
            auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoPlayer>().frame = 0;
            OnTrackingFound();
        }
        else
        {
            b_ForcedTrackingFound = false;

            // With no target tracked there is no found event to replay; content is hidden and the
            // mode is set so the next real found starts with the intro.
            SwitchOffContent();
            s_globalARManager.OnTrackingLost(b_ForcedTrackingFound);
            e_SequenceMode = SequenceMode.VideoToContent;
            auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoPlayer>().frame = 0;
        }
    }
    #endregion

    #region Interactivity
    /// <summary>
    /// The index must lie within auco_Array. None shows the content and keeps the button, HideSelf
    /// shows the content and hides the button canvas, ToggleAndStay alternates show and hide on
    /// each press through b_ButtonToggle, and OpenURLAndStay opens the entry's URL. Every press
    /// plays the button sound first.
    /// </summary>
    public void AugmentedContentButtonPressed(int augmentedContent_ArrayElementIndex)
    {
        PlayButtonSound();

        if (auco_Array[augmentedContent_ArrayElementIndex].b_CloseAllOtherContentOnInteraction)
        {
            // Closable entries are hidden before this one is shown; if this entry is closable too,
            // it is hidden and then shown again by the branch below.
            DisableAllContent();
        }

        VideoController vidc = null;
        if (auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent != null)
        {
            // Looked up in children, unlike the GetComponent lookups in OnTrackingLost and
            // SwitchOffContent.
            vidc = auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent.GetComponentInChildren<VideoController>();
        }

        ScreenSpaceVideoPlayer ssvp = null;
        if (auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent != null)
        {
            ssvp = auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent.GetComponentInChildren<ScreenSpaceVideoPlayer>();
        }

        if (auco_Array[augmentedContent_ArrayElementIndex].e_AugmentedContent_ButtonMode == ButtonMode.None)
        {
            if (auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent != null)
            {
                HandleVisiblility(auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent, true);
                if (auco_Array[augmentedContent_ArrayElementIndex].b_AutoplayVideo)
                {
                    if (vidc != null)
                    {
                        vidc.Play();
                    }
                    if (ssvp != null)
                    {
                        ssvp.PlayPause();
                    }
                }
            }
            // The AudioSource is added on the first press and reused afterwards, so repeated
            // presses restart the same clip instead of adding sources.
            if (auco_Array[augmentedContent_ArrayElementIndex].ac_AudioButtonPlayback != null)
            {
                if (auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback == null)
                {
                    auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback = gameObject.AddComponent<AudioSource>();
                    auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback.clip = auco_Array[augmentedContent_ArrayElementIndex].ac_AudioButtonPlayback;
                }
                auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback.Play();
            }
        }
        else if (auco_Array[augmentedContent_ArrayElementIndex].e_AugmentedContent_ButtonMode == ButtonMode.HideSelf)
        {
            if (auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent != null)
            {
                HandleVisiblility(auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent, true);
                HandleVisiblility(auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent_ActivationButtonCanvas, false);
                if (auco_Array[augmentedContent_ArrayElementIndex].b_AutoplayVideo)
                {
                    if (vidc != null)
                    {
                        vidc.Play();
                    }
                    if (ssvp != null)
                    {
                        ssvp.PlayPause();
                    }
                }
            }
            if (auco_Array[augmentedContent_ArrayElementIndex].ac_AudioButtonPlayback != null)
            {
                if (auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback == null)
                {
                    auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback = gameObject.AddComponent<AudioSource>();
                    auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback.clip = auco_Array[augmentedContent_ArrayElementIndex].ac_AudioButtonPlayback;
                }
                auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback.Play();
            }
        }
        else if (auco_Array[augmentedContent_ArrayElementIndex].e_AugmentedContent_ButtonMode == ButtonMode.ToggleAndStay)
        {
            // A press while toggled on hides, pauses and destroys the audio; a press while off
            // shows and plays, then marks the entry as on.
            if (auco_Array[augmentedContent_ArrayElementIndex].b_ButtonToggle == true)
            {
                if (auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent != null)
                {
                    HandleVisiblility(auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent, false);
                    if (vidc != null)
                    {
                        vidc.Pause();
                    }
                    // PlayPause toggles, so it is called only while playing, which keeps a paused
                    // video from being started here.
                    if (ssvp != null && ssvp.IsPlaying() == true)
                    {
                        ssvp.PlayPause();
                    }
                }
                if (auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback != null)
                {
                    Destroy(auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback);
                    auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback = null;
                }
                auco_Array[augmentedContent_ArrayElementIndex].b_ButtonToggle = false;
            }
            else
            {
                if (auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent != null)
                {
                    HandleVisiblility(auco_Array[augmentedContent_ArrayElementIndex].t_AugmentedContent, true);
                    if (auco_Array[augmentedContent_ArrayElementIndex].b_AutoplayVideo)
                    {
                        if (vidc != null)
                        {
                            vidc.Play();
                        }
                        if (ssvp != null)
                        {
                            ssvp.PlayPause();
                        }
                    }
                }
                if (auco_Array[augmentedContent_ArrayElementIndex].ac_AudioButtonPlayback != null)
                {
                    if (auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback == null)
                    {
                        auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback = gameObject.AddComponent<AudioSource>();
                        auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback.clip = auco_Array[augmentedContent_ArrayElementIndex].ac_AudioButtonPlayback;
                    }
                    auco_Array[augmentedContent_ArrayElementIndex].as_AudioButtonPlayback.Play();
                }
                auco_Array[augmentedContent_ArrayElementIndex].b_ButtonToggle = true;
            }
        }

        // A separate check after the chain above, matching only the OpenURLAndStay mode.
        if (auco_Array[augmentedContent_ArrayElementIndex].e_AugmentedContent_ButtonMode == ButtonMode.OpenURLAndStay)
        {
            // A blank URL field logs an error instead of calling OpenURL.
            if (auco_Array[augmentedContent_ArrayElementIndex].st_OpenURL != string.Empty)
            {
                Application.OpenURL(auco_Array[augmentedContent_ArrayElementIndex].st_OpenURL);
            }
            else
            {
                Debug.LogError("Open Link URL not found! Fill in an URL.");
            }
        }
    }

    public void OpenURL(string openURL_st)
    {
        StartCoroutine(OpenPage(openURL_st));
    }

    /// <summary>
    /// Opens the URL, then waits one second of scaled game time; if OnApplicationPause did not fire
    /// in that time, a fixed fallback address is opened instead.
    /// </summary>
    IEnumerator OpenPage(string openURL_st)
    {
        leftApp = false;
        Application.OpenURL(openURL_st);

        yield return new WaitForSeconds(1.0f);
        if (leftApp == true)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL("https://www.google.com");
        }
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background, which is the signal OpenPage
    /// waits for.
    /// </summary>
    void OnApplicationPause(bool pause_b)
    {
        if (pause_b)
        {
            leftApp = true;
        }
    }

    public void PlayButtonSound()
    {
        // The clip is reassigned on each call because the swipe handler puts its own clip on this
        // shared source.
        as_genericEventSound.clip = ac_ButtonPressed;
        as_genericEventSound.Play();
    }

    public void CloseButtonPressed()
    {
        PlayButtonSound();
        DisableAllContent();
    }

    /// <summary>
    /// Only entries flagged b_CloseOnInteraction are reset; their activation button canvas is shown
    /// again so the content can be reopened.
    /// </summary>
    void DisableAllContent()
    {
        foreach (AugmentedContent auco_element in auco_Array)
        {
            if (auco_element.b_CloseOnInteraction == true)
            {
                if (auco_element.t_AugmentedContent != null)
                {
                    HandleVisiblility(auco_element.t_AugmentedContent, false);
                }
                if (auco_element.t_AugmentedContent_ActivationButtonCanvas != null)
                {
                    HandleVisiblility(auco_element.t_AugmentedContent_ActivationButtonCanvas, true);
                }
                VideoController vidc = null;
                ScreenSpaceVideoPlayer ssvp = null;
                if (auco_element.t_AugmentedContent != null)
                {
                    vidc = auco_element.t_AugmentedContent.GetComponent<VideoController>();
                    if (vidc != null)
                    {
                        vidc.Pause();
                    }

                    ssvp = auco_element.t_AugmentedContent.GetComponentInChildren<ScreenSpaceVideoPlayer>();
                    if (ssvp != null && ssvp.IsPlaying() == true)
                    {
                        ssvp.PlayPause();
                    }

                }
                if (auco_element.as_AudioButtonPlayback != null)
                {
                    Destroy(auco_element.as_AudioButtonPlayback);
                    auco_element.as_AudioButtonPlayback = null;
                }
                auco_element.b_ButtonToggle = false;
            }
        }
    }

    /// <summary>
    /// A horizontal swipe closes closable content; in VideoToContent mode only the intro entry is
    /// closed, and both modes play the swipe sound.
    /// </summary>
    public void OnFingerSwipe(LeanFinger finger)
    {
        // Ignore delta small vertical movement
        if (b_SwipeDisabledGlobally == false)
        {
            Vector2 swipeVector = finger.SwipeScreenDelta;

            // Horizontal means x outweighs y: delta (-50, 20) passes since -50 < -20, (10, 30) is
            // mostly vertical and ignored, and an exact diagonal (30, 30) is ignored too.
            if (swipeVector.x < -Mathf.Abs(swipeVector.y) || swipeVector.x > Mathf.Abs(swipeVector.y))
            {
                if (e_SequenceMode == SequenceMode.None)
                {
                    DisableAllContent();
                    as_genericEventSound.clip = ac_ScreenSwipe;
                    as_genericEventSound.Play();
                }
                else if (e_SequenceMode == SequenceMode.VideoToContent)
                {
                    if (auco_StartVideoContent.b_CloseOnInteraction == true)
                    {
                        if (auco_StartVideoContent.t_AugmentedContent != null)
                        {
                            HandleVisiblility(auco_StartVideoContent.t_AugmentedContent, false);
                            if (auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas != null)
                            {
                                HandleVisiblility(auco_StartVideoContent.t_AugmentedContent_ActivationButtonCanvas, true);
                            }
                            VideoController vidc = auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoController>();
                            if (vidc != null)
                            {
                                vidc.Pause();
                            }
                            auco_StartVideoContent.b_ButtonToggle = false;
                        }
                    }
                    as_genericEventSound.clip = ac_ScreenSwipe;
                    as_genericEventSound.Play();
                }
            }
        }
    }

    #endregion

    private void Update()
    {
        // Runs every frame while content is kept on screen without a tracked target, keeping
        // t_ARContent at t_TargetLost's pose until an accepted found event moves it back.
        if (b_TrackingFound == false && b_ForcedTrackingFound == true)
        {
            t_ARContent.position = t_TargetLost.position;
            t_ARContent.rotation = t_TargetLost.rotation;
        }
    }

    private void OnDestroy()
    {
        // Remove swipe listener function
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;

        // Same guard as the subscription in Start, so the handler is removed from the same
        // VideoPlayer it was added to.
        if (auco_StartVideoContent != null && auco_StartVideoContent.t_AugmentedContent != null)
        {
            auco_StartVideoContent.t_AugmentedContent.GetComponent<VideoPlayer>().loopPointReached -= IntroVideoHasEnded;
        }
    }

    /// <summary>
    /// Read by the found, lost and swipe handlers; IntroVideoHasEnded and ReplayIntroVideo switch
    /// it at runtime.
    /// </summary>
    public enum SequenceMode
    {
        None,
        VideoToContent
    }

    /// <summary>
    /// Flips go_Menu's active state on each call.
    /// </summary>
    public void EnableDisableMenu()
    {
        if (go_Menu.gameObject.activeSelf)
        {
            go_Menu.SetActive(false);
        }
        else
        {
            go_Menu.SetActive(true);
        }
    }
}

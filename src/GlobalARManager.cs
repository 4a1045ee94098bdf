using UnityEngine;

/// <summary>
/// Simple class to execute a method when the tracking is lost or found.
/// </summary>
public class GlobalARManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance and other scripts share one tracking state.
    /// </summary>
    public static bool b_IsTracking = false;

    public static string st_ActiveTag;

    public Canvas c_Scanning;
    public Canvas c_Screenshot;

    void Start()
    {
    }

    public void OnTrackingFound(string tag_st)
    {
        b_IsTracking = true;
        st_ActiveTag = tag_st;

        if (c_Scanning != null)
            c_Scanning.enabled = false;
    }

    public void OnTrackingLost(bool forcedTracking_b)
    {
        b_IsTracking = false;
        st_ActiveTag = string.Empty;

        // A forced loss clears the state but leaves the scanning overlay hidden.
        if (!forcedTracking_b && c_Scanning != null)
            c_Scanning.enabled = true;
    }
}

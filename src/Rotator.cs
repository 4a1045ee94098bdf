using UnityEngine;

/// <summary>
/// Simple Script which continuously rotates a UI element around its z axis
/// </summary>
public class Rotator : MonoBehaviour
{
    private RectTransform rt_Rotated;

    private void Start()
    {
        rt_Rotated = GetComponent<RectTransform>();
    }

    private void Update()
    {
        // Subtracting 100 degrees per second turns the element clockwise at a
        // frame-rate-independent speed.
        rt_Rotated.rotation = Quaternion.Euler(0.0f, 0.0f, rt_Rotated.rotation.eulerAngles.z - Time.deltaTime * 100.0f);
    }
}

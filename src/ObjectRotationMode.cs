/// <summary>
/// How a 3D object is rotated by touch: one finger with PhysicsRotator, two fingers with LeanRotate.
/// </summary>
public enum ObjectRotationMode
{
	None,
	OneFingerOneAxis,
	OneFingerAllAxis,
	TwoFingersOneAxis
}

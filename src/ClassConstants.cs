/// <summary>
/// Orthographic camera size range: 3.5 is the base size, 4.2 the size for the widest screens
/// (iPad), see ClassMath.GetSizeForCamera.
/// </summary>
public static class ClassConstants {
	public const float MIN_SIZE_CAMERA = 3.5f;
	public const float MAX_SIZE_CAMERA = 4.2f;
}

/// <summary>
/// Lists two orientation modes; an uninitialized field of this type holds NODE.
/// </summary>
public enum eOrientationMode
{
	NODE,
	TANGENT
}

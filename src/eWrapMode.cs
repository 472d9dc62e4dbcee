/// <summary>
/// Lists two wrap modes; an uninitialized field of this type holds ONCE, not LOOP.
/// </summary>
public enum eWrapMode
{
	ONCE,
	LOOP
}

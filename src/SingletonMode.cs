/// <summary>
/// What a ScreenSingleton does on Start when another instance exists.
/// </summary>
public enum SingletonMode
{
	DESTROY_OTHER_IF_OTHER_EXIST,
	WARN_USER_IF_OTHER_SISTER_EXIST
}

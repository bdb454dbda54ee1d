/*
 * Registers a CanvasScreen as the static Instance for its type T when it starts, resolving
 * duplicates according to singletonMode.
 */
using UnityEngine;

public class ScreenSingleton<T> : CanvasScreen where T : CanvasScreen
{
    [SerializeField] private SingletonMode singletonMode = default;
    
    public static T Instance { get; private set; }

	protected override void Start()
	{
		//if another instance exists and is active
		if (Instance && Instance != this)
		{
			if (singletonMode == SingletonMode.DESTROY_OTHER_IF_OTHER_EXIST)
			{
				Destroy(Instance.gameObject);
			}
			else if (singletonMode == SingletonMode.WARN_USER_IF_OTHER_SISTER_EXIST)
			{
				Destroy(gameObject); //destroy this gameObject
				return;
			}
		}
		
		// Instance is set only in Start, so it stays null until the first Start has run.
		Instance = this as T;
		
		base.Start();
	}
	
	protected virtual void OnDestroy()
	{
		// Only the current instance clears Instance, so destroying a duplicate leaves it
		// unchanged.
		if (Instance == this)
		{
			Instance = null;
		}
	}
}

/*
 * Asset that holds the menu and level scene names, read by the screens that switch scenes.
 */
using UnityEngine;

public class ScenesSettings : BaseScriptableObject<ScenesSettings>
{
	[SerializeField, ScenePath] private string _menusSceneName;
	[SerializeField, ScenePath] private string _levelSceneName;

	public string MenusSceneName
	{
		get { return _menusSceneName; }
	}
	public string LevelSceneName
	{
		get { return _levelSceneName; }
	}
}

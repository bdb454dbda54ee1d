/*
 * Base for end-of-level screens with a replay button and a back-to-menu button, each loading a
 * scene named in ScenesSettings. When a TransitionScreen exists, the load waits until that screen
 * has opened over the view; otherwise the scene loads at once.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// T is the concrete subclass, so each screen type gets its own Instance.
/// </summary>
public class ReplayScreen<T> : ScreenSingleton<T> where T : CanvasScreen
{
	[SerializeField] private Button replayButton = default;
	[SerializeField] private Button backToMenuButton = default;
	
	[SerializeField] private ScenesSettings scenesSettings = default;
	
	protected override void Start()
	{	
		base.Start();
		replayButton.onClick.AddListener(ReplayButton_OnClicked);
		backToMenuButton.onClick.AddListener(BackToMenuButton_OnClicked);
	}
	
	private void BackToMenuButton_OnClicked()
	{
		// Loading inside OpenThen hides the scene switch behind the opened transition.
		if (TransitionScreen.Instance)
			TransitionScreen.Instance.OpenThen(
				() => SceneManager.LoadScene(scenesSettings.MenusSceneName)
			);
		else
			SceneManager.LoadScene(scenesSettings.MenusSceneName);
	}
	
	private void ReplayButton_OnClicked()
	{
		if (TransitionScreen.Instance)
			TransitionScreen.Instance.OpenThen(
				() => SceneManager.LoadScene(scenesSettings.LevelSceneName)
			);
		else
			SceneManager.LoadScene(scenesSettings.LevelSceneName);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		replayButton.onClick.RemoveAllListeners();
		backToMenuButton.onClick.RemoveAllListeners();
	}
}

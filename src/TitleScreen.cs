/*
 * Title menu: Play opens the transition screen and then loads the level scene, and Quit exits the
 * application. If a transition screen is already opened when the title awakes, the title closes it
 * so it is uncovered.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScreen : ScreenSingleton<TitleScreen>
{
    [SerializeField] private Button playButton = default;
    [SerializeField] private Button quitButton = default;
    
    [SerializeField] private ScenesSettings scenesSettings = default;
    
	private void Awake()
	{
		// Closing only when opened avoids setting the Close trigger on a screen that is
		// mid-transition or already closed.
		if (TransitionScreen.Instance && TransitionScreen.Instance.IsOpened)
			TransitionScreen.Instance.Close();
	}
	
	protected override void Start()
	{	
		base.Start();
		playButton.onClick.AddListener(PlayButton_OnClicked);
		quitButton.onClick.AddListener(QuitButton_OnClicked);
	}
	
	private void QuitButton_OnClicked()
	{
		Application.Quit();
	}
	
	private void PlayButton_OnClicked()
	{
		// Requires a TransitionScreen instance; the level loads only after it reaches Opened.
		TransitionScreen.Instance.OpenThen(
			() => SceneManager.LoadScene(scenesSettings.LevelSceneName)
		);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		playButton.onClick.RemoveAllListeners();
		quitButton.onClick.RemoveAllListeners();
	}
}

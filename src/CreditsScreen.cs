using UnityEngine;

using UnityEngine.UI;

public class CreditsScreen : MonoBehaviour
{
    [SerializeField] private Button backButton;

	private void Start()
	{
		backButton.onClick.AddListener(BackButton_OnClick);
	}

	private void BackButton_OnClick()
	{
		// Hides the credits panel, uncovering the title behind it.
		gameObject.SetActive(false);
	}
	
	private void OnDestroy()
	{
		// Removes every runtime listener on the button, not only this one.
		backButton.onClick.RemoveAllListeners();
	}
}

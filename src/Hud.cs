/*
 * Shows the collected count. The text's starting content is used as a format template, and the
 * text is rewritten each time GameManager reports a pickup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hud : ScreenSingleton<Hud>
{
	[SerializeField] private Text collectedTxt = default;
	[SerializeField] private GameManager gameManager = default;
	
	
	//=============================
	
	private string collectedTemplate;
	
	protected override void Start()
	{
		base.Start();
		// The text must hold {0} for collected and {1} for total; for example, "{0}/{1}" shows
		// "2/5".
		collectedTemplate = collectedTxt.text;
		
		gameManager.OnCollectibleCollected += GameManager_OnCollectibleCollected;
		
		//update text next frame
		Invoke("UpdateCollectedText", .01f);
	}
	
	private void UpdateCollectedText()
	{
		// Reads the counts live from GameManager, so the result is correct whenever it is called.
		collectedTxt.text = string.Format(collectedTemplate, gameManager.NCollectibleCollected, gameManager.NTotalCollectible);
	}
	
	private void GameManager_OnCollectibleCollected(GameManager sender)
	{
		UpdateCollectedText();
	}



	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Unsubscribes so GameManager no longer calls into a destroyed Hud.
		gameManager.OnCollectibleCollected -= GameManager_OnCollectibleCollected;
	}
}

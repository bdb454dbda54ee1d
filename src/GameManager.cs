using UnityEngine;

public class GameManager : MonoBehaviour
{
	public event System.Action<GameManager> OnCollectibleCollected;
	
	[SerializeField] private Player player = default;
	
	[SerializeField] private int _nCollectibleCollected;
	[SerializeField] private bool activeMobileController;
	
	//=====================================================
	private Collectible[] allCollectibles;
	
	
	public int NCollectibleCollected
	{
		get { return _nCollectibleCollected; }
	}
	
	public int NTotalCollectible
	{
		// Valid only after Start has filled allCollectibles.
		get { return allCollectibles.Length; }
	}

	private void Start()
	{
		// Only collectibles present at Start are counted and subscribed to.
		allCollectibles = FindObjectsOfType<Collectible>();
		
		//subscribe to event for all collectible
		for (int i = allCollectibles.Length - 1; i > -1; i--)
		{
			allCollectibles[i].OnCollected += Collectible_OnCollected;
		}
		
		//close transition screen at the beginning and then call the StartGame()
		if (TransitionScreen.Instance)
			TransitionScreen.Instance.CloseThen(StartGame);
		else
			StartGame();
	}
	
	private void StartGame()
	{
		player.gameObject.SetActive(true);
		
		//open hud if exists
		if (Hud.Instance)
			Hud.Instance.Open();
		
		//open mobile controller if active setting is true
		if (activeMobileController)
			PlayerControllerScreen.Instance.Open();
	}
	
	//when a collectible is collected we unsubscribe from the collectible and then
	//call the event to list of subscribers
	private void Collectible_OnCollected(Collectible sender, Player collector)
	{
		// Unsubscribing first stops a second trigger in the same frame from counting this
		// collectible twice.
		sender.OnCollected -= Collectible_OnCollected;
		this._nCollectibleCollected++;
		this.OnCollectibleCollected?.Invoke(this);
	}
	
	private void OnDestroy()
	{
		//unsubscribe from all event to avoid errors
		for (int i = allCollectibles.Length - 1; i > -1; i--)
		{
			// Collectibles already collected are skipped, since their handler was removed.
			allCollectibles[i].OnCollected -= Collectible_OnCollected;
		}
		
		//clear all subscribers
		this.OnCollectibleCollected = null;
	}
}

/*
 * Pickup trigger: when a collider tagged Player that has a Player component enters, it raises
 * OnCollected and destroys itself.
 */
using UnityEngine;

public class Collectible : BaseTrigger2D
{
	public event CollectEventHandler OnCollected;

	protected override void Start()
	{
		base.Start();
		gameObject.layer = LayerMask.NameToLayer("Collectibles");
	}
	
	protected override void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Player"))
		{
			Player player = collision.GetComponent<Player>();
			// With no subscribers, the collectible is neither reported nor destroyed.
			if (player && OnCollected != null)
			{
				OnCollected(this, player);
				Destroy(gameObject);
			}
		}
	}
	
	private void OnDestroy()
	{
        OnCollected = null;
	}
}

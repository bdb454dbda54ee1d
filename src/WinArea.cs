/*
 * Trigger zone that tells the Player component of an entering Player-tagged object that the level
 * is won.
 */
using UnityEngine;

public class WinArea : BaseTrigger2D
{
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
			// A Player-tagged collider without a Player component is ignored.
			if (player)
			{
				player.OnWinAreaReached();
			}
		}
	}
}

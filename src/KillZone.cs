using UnityEngine;

public class KillZone : BaseTrigger2D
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
			if (player)
			{
				player.OnKillZoneCollision();
			}
		}
	}
}

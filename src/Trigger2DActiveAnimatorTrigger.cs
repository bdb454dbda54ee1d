/*
 * Trigger zone that sets an Enter trigger on each listed Animator when a collider with the chosen
 * tag enters, and an Exit trigger when it leaves.
 */
using UnityEngine;

public class Trigger2DActiveAnimatorTrigger : BaseTrigger2D
{
	[SerializeField] private Animator[] animators = default;
	[SerializeField] private string tag = "Player";
	
	private static readonly int ENTER_HASH = Animator.StringToHash("Enter");
	private static readonly int EXIT_HASH = Animator.StringToHash("Exit");

	protected override void Start()
	{
		base.Start();
		// Uses the same Collectibles layer as the other trigger zones.
		gameObject.layer = LayerMask.NameToLayer("Collectibles");
	}

	protected override void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag(tag))
		{
			for(int i = animators.Length - 1; i > -1; i--)
			{
				animators[i].SetTrigger(ENTER_HASH);
			}
		}
	}
	
	/// <summary>
	/// Exit is handled here rather than in the base class, because BaseTrigger2D only declares
	/// entry.
	/// </summary>
	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.CompareTag(tag))
		{
			for(int i = animators.Length - 1; i > -1; i--)
			{
				animators[i].SetTrigger(EXIT_HASH);
			}
		}
	}


}

/*
 * Merges device input and on-screen buttons, so either source can drive the player.
 */
using UnityEngine;

[System.Serializable]
public class CrossPlayerController : IPlayerController
{
	[SerializeField] private BasicPlayerController basicController = default;
	[SerializeField] private PlayerControllerScreen uiController = default;
	
	public bool JumpIsPressed
	{
		get
		{
			return basicController.JumpIsPressed || uiController.JumpIsPressed;
		}
	}
	
	public float HorizontalAxis
	{
		get
		{
			// The sum is not clamped: both sources held fully right give 2.
			return basicController.HorizontalAxis + uiController.HorizontalAxis;
		}
	}
}

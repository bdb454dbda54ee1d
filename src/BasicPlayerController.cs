/*
 * Reads jump and horizontal input from the legacy Input manager and mixes in a second horizontal
 * axis at reduced weight.
 */
using UnityEngine;

public class BasicPlayerController : BaseScriptableObject<BasicPlayerController>, IPlayerController
{
	[SerializeField] private string jumpInputName = "Jump";
	[SerializeField] private string horizontalAxisName = "Horizontal";
	[SerializeField] private string horizontalAxis2Name = "Horizontal_2";
	[SerializeField, Range(0, 1)] private float maxOnAxis2 = .4f;
	
	//================================================
	
	public bool JumpIsPressed
	{
		get
		{
			// True only on the frame the button goes down, so holding it jumps once.
			return Input.GetButtonDown(jumpInputName);
		}
	}
	
	public float HorizontalAxis
	{
		get
		{
			// The second axis is scaled, then the sum is clamped: 0.5 + 1 × 0.4 = 0.9, and 1 + 1 ×
			// 0.4 = 1.4 becomes 1.
			return Mathf.Clamp(Input.GetAxis(horizontalAxisName) + Input.GetAxis(horizontalAxis2Name) * maxOnAxis2, -1 , 1);
		}
	}
	
	
}

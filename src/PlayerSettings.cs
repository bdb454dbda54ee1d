using UnityEngine;

public class PlayerSettings : BaseScriptableObject<PlayerSettings>
{
	public LayerMask layerMask = default;
	public float speed = 5; //default acceleration value
	public float jumpForce = 15; //default jump value
	/// <summary>
	/// With speed 5 and maxSpeed 0.1, full speed is reached on the first input frame.
	/// </summary>
	public float maxSpeed = 0.1f; //horizontal maxspeed
	public float gravity = 0.8f; //constant force that is counter at each frame.
	
	/// <summary>
	/// A multiplier applied per frame without input. It must stay below 1 for the player to slow
	/// down.
	/// </summary>
	public float hozitonalDecceleration = .9f;
	
	public Vector2 forwardCanPos = Vector2.one; //the position of points at wich the player can't pass
	public Vector2 upwardCanPos = Vector2.up; //the position of points at wich the player can't pass
	
	public float walkAngleTolerance = 30;
}

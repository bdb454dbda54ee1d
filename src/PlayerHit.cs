using UnityEngine;

/// <summary>
/// The rays and hits of the player's last frame. A struct, so Player's field needs no instance.
/// </summary>
public struct PlayerHit
{
	public float raycastDist;
	
	public Ray downRay;
	public Ray leftRay;
	public Ray rightRay;
	public Ray upRay;
	
	public RaycastHit2D downHit;
	public RaycastHit2D leftHit;
	public RaycastHit2D rightHit;
	public RaycastHit2D upHit;
}

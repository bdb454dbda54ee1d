using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Movement is kinematic: position changes directly from _velocity, and collisions come from 2D
/// raycasts against settings.layerMask.
/// </summary>
public class Player : MonoBehaviour
{
	//animator parameter hashes for better performance
	private static int HORIZONTAL_SPEED_RATIO_PARAM_HASH = Animator.StringToHash("horizontalSpeedRatio");
	private static int HORIZONTAL_ORIENTATION_PARAM_HASH = Animator.StringToHash("horizontalOrientation");
	private static int VERTICAL_ORIENTATION_PARAM_HASH = Animator.StringToHash("verticalOrientation");
	private static int DIE_PARAM_HASH = Animator.StringToHash("Die");
	private static int SPAWN_PARAM_HASH = Animator.StringToHash("Spawn");
	private static int IDLE_STATE_HASH = Animator.StringToHash("Player_Idle");
	
	//======================================
	
	[SerializeField] private Animator animator;
	[SerializeField] private PlayerSettings settings = default;
	[SerializeField] private CrossPlayerController controller = default;
	[SerializeField] private bool godMode; //for test value. if true the player cann't die.
	
	private bool isDying = false;
	
	//private vars
	private PlayerHit _lastHitInfo;
	private Vector3 _velocity = default;
	
	
	/// <summary>
	/// Hides Component.transform and stays null until Start assigns it.
	/// </summary>
	private Transform transform; //cashed transform
	
	private bool isOnGround; //indicate if the player is on the ground
	
	//indicate if the player has already performed the jump, this prevent the player to multiple jump
	//without landing on the ground
	private bool jumpHasBeenPerformed;
	
	//block input
	private bool blockInput = true;
	
	//properties
	public Vector3 Velocity { get { return _velocity; } }
	//return last hit informations
	public PlayerHit LastHitInfo	{ get { return _lastHitInfo; } }
	private float HorizontalSpeedParam
	{
		get { return animator.GetFloat(HORIZONTAL_SPEED_RATIO_PARAM_HASH); }
		set { animator.SetFloat(HORIZONTAL_SPEED_RATIO_PARAM_HASH, value); }
	}
	private int VerticalOrientation
	{
		get { return animator.GetInteger(VERTICAL_ORIENTATION_PARAM_HASH); }
		set { animator.SetInteger(VERTICAL_ORIENTATION_PARAM_HASH, value); }
	}
	private int HorizontalOrientation
	{
		get { return animator.GetInteger(HORIZONTAL_ORIENTATION_PARAM_HASH); }
		set { animator.SetInteger(HORIZONTAL_ORIENTATION_PARAM_HASH, value); }
	}
	
	private void OnEnable()
	{
		// Input stays blocked until the animator reaches the Player_Idle state.
		blockInput = true;
		
		//unblock player when spawn animation finish
		StartCoroutine(AnimatorTools.WaitStateThen(
			animator,
			IDLE_STATE_HASH,
			//with Lambda expressions we can access to this.
			() => blockInput = false
		));
		
		//set isOnGround to true if the character is on a collider
		RaycastHit2D hit = Physics2D.Raycast(base.transform.position, Vector2.down, 10, settings.layerMask);
		
		// OnEnable runs before Start, so base.transform is used here. Ground up to 10 units below
		// snaps the player onto it.
		if (hit)
		{
			base.transform.position = hit.point;
			isOnGround = true;
		}
	}

	// Start is called before the first frame update
	void Start()
	{
		transform = GetComponent<Transform>();
	}
	
	/// <summary>
	/// raise level win event
	/// </summary>
	public void OnWinAreaReached()
	{
		// Input is blocked and the run animation stops, but the player stays active.
		blockInput = true;
		HorizontalSpeedParam = 0;
		
		//show win screen if exists
		if (WinScreen.Instance)
		{
			WinScreen.Instance.Open();
		}
	}
	
	private void UpdateHitInfo()
	{
		// Side rays start forwardCanPos.y above the feet and reach twice forwardCanPos.x.
		Vector3 sideRayOrigin = transform.position + Vector3.up * settings.forwardCanPos.y;
		
		Ray belowRay = new Ray(transform.position, Vector3.down);
		Ray leftRay = new Ray(sideRayOrigin, Vector3.left);
		Ray rightRay = new Ray(sideRayOrigin, Vector3.right);
		
		float rayDist = settings.forwardCanPos.x * 2;
		
		// The down ray covers this frame's fall and is at least 0.01 long. For example, a y
		// velocity of -6 at 60 fps gives 0.1.
		RaycastHit2D downHit = Physics2D.Raycast(belowRay.origin, belowRay.direction, Mathf.Abs( Mathf.Min(_velocity.y * Time.deltaTime, -0.01f) ), settings.layerMask);
		RaycastHit2D leftHit = Physics2D.Raycast(leftRay.origin, leftRay.direction, rayDist, settings.layerMask);
		RaycastHit2D rightHit = Physics2D.Raycast(rightRay.origin, rightRay.direction, rayDist, settings.layerMask);
		
		_lastHitInfo.raycastDist = rayDist;
		
		_lastHitInfo.downRay = belowRay;
		_lastHitInfo.downHit = downHit;
		
		_lastHitInfo.leftHit = leftHit;
		
		_lastHitInfo.rightHit = rightHit;
		
		_lastHitInfo.leftRay = leftRay;
		_lastHitInfo.rightRay = rightRay;
	}
	
	private void Die()
	{
		// Ignores repeated kill zone hits. With godMode on, nothing happens.
		if (isDying || godMode)
			return;
		animator.SetTrigger(DIE_PARAM_HASH);
		isDying = true;
		
		// Without a game over screen, the active scene reloads at once.
		if (GameOverScreen.Instance)
		{
			GameOverScreen.Instance.Open();
		}
		else
		{
			//restart scene
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
	}
	
	public void OnKillZoneCollision()
	{
		Die();
	}
	
	// Update is called once per frame
	void Update()
	
	{
		// Once the player is dying, movement and animator parameters keep their last values.
		if (isDying)
			return;
		
		//update raycast hit info
		UpdateHitInfo();
		
		bool pressingJump = controller.JumpIsPressed;
		float inputAxis = controller.HorizontalAxis;
		
		// True when moving toward a wall within forwardCanPos.x. That direction is then blocked
		// and x velocity is zeroed.
		bool blockedOnLeft = (_lastHitInfo.leftHit && _velocity.x < 0 && _lastHitInfo.leftHit.distance <= settings.forwardCanPos.x);
		bool blockedOnRight = (_lastHitInfo.rightHit && _velocity.x > 0 && _lastHitInfo.rightHit.distance <= settings.forwardCanPos.x);

		//to avoid any shaking if there is an obstacle
		if (blockedOnLeft || blockedOnRight)
		{
			_velocity.x = 0;
		}

		if ( inputAxis < 0 && !blockedOnLeft && !blockInput)
		{
			// speed is added per frame without deltaTime. The limit scales with input: maxSpeed
			// 0.1 and axis -0.5 give a range of -0.05 to 0.05.
			_velocity.x = Mathf.Clamp(_velocity.x + settings.speed * inputAxis, settings.maxSpeed * inputAxis, -settings.maxSpeed * inputAxis);

			if (_lastHitInfo.leftHit && _velocity.x < 0)
			{
				float dist = _lastHitInfo.leftHit.distance - settings.forwardCanPos.x;
				if (dist < 0)
					dist = 0;
				// Caps speed so this frame ends forwardCanPos.x from the wall, keeping the sign.
				// For example, dist 0.02 and dt 0.02 cap it at 1.
				_velocity.x = Mathf.Clamp(Mathf.Abs(_velocity.x), 0, dist / Time.deltaTime) * (_velocity.x / Mathf.Abs(_velocity.x));
			}
		}
		else if ( inputAxis > 0 && !blockedOnRight && !blockInput)
		{
			_velocity.x = Mathf.Clamp(_velocity.x + settings.speed * inputAxis, -settings.maxSpeed * inputAxis, settings.maxSpeed * inputAxis);
			
			
			if (_lastHitInfo.rightHit && _velocity.x > 0)
			{
				float dist = _lastHitInfo.rightHit.distance - settings.forwardCanPos.x;
				if (dist < 0)
					dist = 0;
				// The same wall cap as on the left, toward the right.
				_velocity.x = Mathf.Clamp(Mathf.Abs(_velocity.x), 0, dist / Time.deltaTime) * (_velocity.x / Mathf.Abs(_velocity.x));
			}
		}
		else
		{
			// With no input, speed decays by the factor each frame. At 0.9, about 0.35 remains
			// after 10 frames.
			_velocity.x *= settings.hozitonalDecceleration;
		}
		
		// jump
		if (!jumpHasBeenPerformed && pressingJump && !blockInput)
		{
			_velocity.y = settings.jumpForce;
			
			jumpHasBeenPerformed = true;
		}
		else if (!isOnGround)
		{
			// Gravity applies only while airborne and not on the jump frame.
			_velocity.y -= settings.gravity * Time.deltaTime;
		}
		
		HandleVelocity(_velocity);

		// animation
		HorizontalSpeedParam = Mathf.Abs(_velocity.x) / settings.maxSpeed;
		// Only the sign is passed on: -1, 0 or 1.
		HorizontalOrientation = _velocity.x == 0 ? 0 : (int)Mathf.Sign(_velocity.x);
		VerticalOrientation = _velocity.y == 0 ? 0 : (int)(_velocity.y / Mathf.Abs(_velocity.y));
      	
	}
	
	/// <summary>
	/// adapt the velocity vector according to player enviroument.
	/// If the player reaches the ground, his Y velocity changes to 0.
	/// </summary>
	/// <param name="velocity">je vitesse du joueur avant application dans le transform</param>
	private void HandleVelocity(Vector3 velocity)
	{
		//previous position
		Vector3 previousPos = transform.position;
		
		// Falling or level: probe for ground below the next x position.
		if (_velocity.y <= 0)
		{
			float velX = _velocity.x * Time.deltaTime; //delta x after velocity
			
			float addY = Mathf.Max( Mathf.Abs(_velocity.y * Time.deltaTime), 0.1f);
			// The depth covers the drop of a walkAngleTolerance slope over this step, at least
			// 0.1. At 30 degrees a step of 0.1 gives about 0.058, so 0.1 is used.
			float moveYDown = Mathf.Max(Mathf.Tan(settings.walkAngleTolerance * Mathf.Deg2Rad) * Mathf.Abs(velX), addY);


			// The ray starts 2*moveYDown above the feet and is 4*moveYDown long, spanning 2 above
			// to 2 below.
			Vector3 targetRayOrigin = new Vector3(previousPos.x + velX, previousPos.y + moveYDown * 2);
			
			RaycastHit2D hit = Physics2D.Raycast(targetRayOrigin, Vector2.down, moveYDown * 4, settings.layerMask);

			if (hit)
			{
				float d = hit.distance;
				
				// Ground more than moveYDown above the feet: step onto it when moving. The return
				// skips the velocity step this frame.
				if ( d < moveYDown)
				{
					if (_velocity.x != 0)
						transform.position = hit.point;
					else
						_velocity.x = 0;
					
					return;
				}
				else if (d < moveYDown * 3)
				{
					transform.position = hit.point;
					
					isOnGround = true;
					// Parenting carries the player with whatever it stands on. worldPositionStays
					// keeps the current position.
					transform.SetParent(hit.collider.transform, true);
					
					_velocity.y = 0;
					
					jumpHasBeenPerformed = false;
					
					return;
				}
				else
				{
					transform.SetParent(null);
					isOnGround = false;
				}
			}
			else
			{	
				transform.SetParent(null);
				isOnGround = false;
			}
		}
		else if (_velocity.y > 0)
		{
			// Rising always detaches from the platform and checks for a ceiling.
			transform.SetParent(null);
			isOnGround = false;
			
			float moveY = _velocity.y * Time.deltaTime;
			// The ray begins moveY below upwardCanPos and reaches moveY past it.
			Vector3 origin = transform.position + (Vector3)settings.upwardCanPos + new Vector3(0, -moveY);
			
			_lastHitInfo.upRay = new Ray(origin, Vector3.up);
			RaycastHit2D hit = Physics2D.Raycast(
				origin,
				Vector2.up,
				moveY * 2,
				settings.layerMask
			);
			
			_lastHitInfo.upHit = hit;
			
			if ( hit.collider != null && hit.distance < _velocity.y)
			{
				_velocity.y = 0;
			}
			
		}
		
		// Reached only when no landing or step-up returned early.
		transform.position += _velocity * Time.deltaTime;
	}
}

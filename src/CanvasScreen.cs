/*
 * Runs a UI screen through an Animator with Opened, Closed, Opening and Closing states, and
 * activates or deactivates the GameObject as part of opening and closing. Callers can queue
 * actions to run once the screen reaches Opened, or once it is disabled after closing. The open
 * queue is drained by a coroutine that watches the Animator, started from OpenThen or OnEnable;
 * the close queue is drained in OnDisable. Start can snap the screen to either end state, and
 * subclasses that override Start must call base.Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CanvasScreen : MonoBehaviour
{
	//Animator param hash
	private static readonly int FORCE_OPENED_TRIGGER_HASH = Animator.StringToHash("ForceOpened");
	private static readonly int FORCE_CLOSED_TRIGGER_HASH = Animator.StringToHash("ForceClosed");
	private static readonly int FORCE_CLOSING_TRIGGER_HASH = Animator.StringToHash("ForceClosing");
	private static readonly int FORCE_OPENING_TRIGGER_HASH = Animator.StringToHash("ForceOpening");
	
	private static readonly int CLOSE_TRIGGER_HASH = Animator.StringToHash("Close");
	private static readonly int OPEN_TRIGGER_HASH = Animator.StringToHash("Open");
	
	/// <summary>
	/// These are compared with shortNameHash on layer 0, so they must match the state names there.
	/// </summary>
	private static readonly int OPENED_STATE_HASH = Animator.StringToHash("Opened");
	private static readonly int CLOSED_STATE_HASH = Animator.StringToHash("Closed");
	private static readonly int OPENING_STATE_HASH = Animator.StringToHash("Opening");
	private static readonly int CLOSING_STATE_HASH = Animator.StringToHash("Closing");
	
	
	//==============================
	private Queue<Action> OnCloseActions = new Queue<Action>();
	/// <summary>
	/// Actions that wait for the Opened state; each runs once and is then removed.
	/// </summary>
	private Queue<Action> OnOpenActions = new Queue<Action>();
	
	[SerializeField] private bool forceOpenedStateOnStart = false;
	[SerializeField] private bool forceClosedStateOnStart = false;
	/// <summary>
	/// When true, reaching Closed deactivates the GameObject, which fires OnDisable and runs the
	/// queued close actions.
	/// </summary>
	[SerializeField] private bool autoDisableOnClosedState = true;
	
	[SerializeField] private bool dontDestroyOnLoad = false;
	//the Animator attached to the GameObject.
	private Animator Animator { get { return GetComponent<Animator>(); } }

	public bool IsClosed
	{
		get
		{
			// An inactive screen counts as closed whatever its Animator state is.
			return !IsSelfActive || AnimatorTools.CurrentAnimationClipIs(Animator, CLOSED_STATE_HASH);
		}
	}

	public bool IsOpened
	{
		get
		{
			return IsSelfActive && AnimatorTools.CurrentAnimationClipIs(Animator, OPENED_STATE_HASH);
		}
	}
	
	public bool IsSelfActive
	{
		get { return gameObject.activeSelf; }
		protected set { gameObject.SetActive(value); }
	}
	
	/// <summary>
	/// ForceOpenedState runs before ForceClosedState, so if both flags are set the screen ends up
	/// closed.
	/// </summary>
	protected virtual void Start()
	{
		if (dontDestroyOnLoad)
		{
			DontDestroyOnLoad(gameObject);
		}
		
		if (forceOpenedStateOnStart)
			ForceOpenedState();
		if (forceClosedStateOnStart)
			ForceClosedState();
	}
	
	public void OpenThen(Action actionToPerform)
	{
		// Already opened, so the action runs at once and is never queued.
		if (IsSelfActive && AnimatorTools.CurrentAnimationClipIs(Animator, OPENED_STATE_HASH))
		{
			actionToPerform();
		}
		else
		{
			OnOpenActions.Enqueue(actionToPerform);
			// An active screen gets no OnEnable, so it waits for Opened here.
			if (IsSelfActive)
				StartCoroutine(AnimatorTools.WaitStateThen(Animator, OPENED_STATE_HASH, () => DequeueAndPerformAll(OnOpenActions)));
			// If the screen was inactive, Open activates it, and OnEnable starts the wait for
			// Opened.
			Open();
		}
	}
	
	public void ForceClosedState()
	{
		if (!IsSelfActive)
			return;
		
		if (autoDisableOnClosedState)
		{
			IsSelfActive = false;
		}
		else
		{
			// Jumps to the very end of the Closing state instead of playing the whole animation.
			Animator.Play(CLOSING_STATE_HASH, 0, 0.9999f);
		}
	}
	
	public void ForceOpenedState()
	{
		if (!IsSelfActive)
			IsSelfActive = true;
		
		// The GameObject is activated first, because an inactive Animator cannot be played.
		Animator.Play(OPENING_STATE_HASH, 0, 0.9999f);
	}
	
	public void Open()
	{
		// On a Canvas, the last sibling is drawn last, above the others.
		transform.SetAsLastSibling();
		
		// An inactive screen is only activated; the Open trigger is set only when the screen was
		// already active.
		if (!IsSelfActive)
			IsSelfActive = true;
		else
			Animator.SetTrigger(OPEN_TRIGGER_HASH);
	}
	
	public void Close()
	{
		if (autoDisableOnClosedState)
		{
			// Deactivation waits until Closed is reached, so the close animation plays out before
			// OnDisable runs the queued close actions.
			StartCoroutine(AnimatorTools.WaitStateThen(Animator, CLOSED_STATE_HASH, () => IsSelfActive = false));
		}
		
		Animator.SetTrigger(CLOSE_TRIGGER_HASH);
	}
	
	public void CloseThen(Action actionToPerform)
	{
		// Already closed or inactive, so the action runs now.
		if (!IsSelfActive || AnimatorTools.CurrentAnimationClipIs(Animator, CLOSED_STATE_HASH))
		{
			actionToPerform();
		}
		else
		{
			OnCloseActions.Enqueue(actionToPerform);
			// If autoDisableOnClosedState is false, the queued action waits until something else
			// disables the GameObject.
			Close();
		}
	}
	
	private void OnEnable()
	{
		// Reached when Open activated an inactive screen while OpenThen had actions queued.
		if (OnOpenActions.Count > 0)
		{
			StartCoroutine(AnimatorTools.WaitStateThen(Animator, OPENED_STATE_HASH, () => DequeueAndPerformAll(OnOpenActions)));
		}
	}
	
	private void OnDisable()
	{
		// Runs on any disable, including ForceClosedState, so queued close actions are never left
		// waiting after the screen turns off.
		DequeueAndPerformAll(OnCloseActions);
	}
	
	private void DequeueAndPerformAll(Queue<Action> actions)
	{
		// Each action is removed before it is invoked, so an action that queues another one also
		// runs in this loop.
		while(actions.Count > 0)
		{
			actions.Dequeue()();
		}
	}
}

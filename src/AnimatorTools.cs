/*
 * Helpers for layer states: one compares an Animator layer's current state with a short name hash,
 * and a coroutine polls that check each frame and then runs an action once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AnimatorTools
{
	public static bool CurrentAnimationClipIs(Animator animator, int state, int layer = 0)
	{
		return animator.GetCurrentAnimatorStateInfo(layer).shortNameHash == state;
	}

	/// <summary>
	/// The action runs only after the state is reached; if the coroutine is stopped first, it never
	/// runs.
	/// </summary>
	public static IEnumerator WaitStateThen(Animator animator, int hashState, Action action, int layer = 0)
	{
		while (!CurrentAnimationClipIs(animator, hashState, layer))
		{
			yield return null;
		}

		action();
    }
}

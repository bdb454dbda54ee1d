// A plain stand-in for the Unity engine's Animator. It runs a state machine that the host builds
// in code in place of an animator controller asset: states end after their length, triggers take
// transitions, and it starts again from the entry state whenever its object is enabled.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController
	{
		internal readonly List<(string name, float length, string next)> states = new List<(string, float, string)>();
		internal readonly List<(string from, string trigger, string to)> transitions = new List<(string, string, string)>();

		// The first state added is the entry state; next, when given, follows once length is over.
		public void AddState(string name, float length, string next = null)
		{
			states.Add((name, length, next));
		}

		// Taken when trigger is set in state from, or in any state when from is null.
		public void AddTransition(string from, string trigger, string to)
		{
			transitions.Add((from, trigger, to));
		}
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash { get; internal set; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		private readonly HashSet<int> triggers = new HashSet<int>();
		private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		private readonly Dictionary<int, int> integers = new Dictionary<int, int>();
		private (string name, float length, string next) state;
		private float time;

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
				hash = hash * 31 + c;
			return hash;
		}

		public void SetTrigger(int id)
		{
			triggers.Add(id);
		}

		public void SetFloat(int id, float value)
		{
			floats[id] = value;
		}

		public float GetFloat(int id)
		{
			return floats.GetValueOrDefault(id);
		}

		public void SetInteger(int id, int value)
		{
			integers[id] = value;
		}

		public int GetInteger(int id)
		{
			return integers.GetValueOrDefault(id);
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			state = runtimeAnimatorController.states.Find(s => StringToHash(s.name) == stateNameHash);
			time = normalizedTime * state.length;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { shortNameHash = state.name == null ? 0 : StringToHash(state.name) };
		}

		private void OnEnable()
		{
			triggers.Clear();
			if (runtimeAnimatorController != null)
				Go(runtimeAnimatorController.states[0].name);
		}

		private void Go(string name)
		{
			state = runtimeAnimatorController.states.Find(s => s.name == name);
			time = 0;
		}

		// One frame: a set trigger takes its transition, else the state's time runs on.
		internal void Step(float deltaTime)
		{
			if (runtimeAnimatorController == null)
				return;
			foreach (var transition in runtimeAnimatorController.transitions)
			{
				if ((transition.from == null || transition.from == state.name) && triggers.Remove(StringToHash(transition.trigger)))
				{
					Go(transition.to);
					return;
				}
			}
			time += deltaTime;
			if (state.next != null && time >= state.length)
				Go(state.next);
		}
	}
}

// A plain stand-in for the Unity engine's time, input, application, layers and script attributes.
// The host feeds the input through Host and sees Application.Quit through Host.QuitRequested.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; set; } = 1f / 60;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		// True on the one frame that the button goes down.
		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Host.QuitRequested = true;
		}
	}

	public struct LayerMask
	{
		private int mask;

		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask(int mask)
		{
			return new LayerMask { mask = mask };
		}

		// Unity's built-in layers and those the host added; -1 for any other name.
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Host.layers, layerName);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;

		public RequireComponent(params Type[] requiredComponents)
		{
			types = requiredComponents;
		}
	}
}

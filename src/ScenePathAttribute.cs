using UnityEngine;

/// <summary>
/// Marks a string field that holds a scene's path.
/// </summary>
public class ScenePathAttribute : PropertyAttribute
{
	
}

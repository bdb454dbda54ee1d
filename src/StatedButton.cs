using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that stays pressed from the pointer going down on it until it comes up.
/// </summary>
public class StatedButton : Button
{
	private bool isPressed;
	
	public bool IsPressed
	{
		get { return isPressed; }
	}
	
	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		isPressed = true;
	}
	
	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		isPressed = false;
	}
}

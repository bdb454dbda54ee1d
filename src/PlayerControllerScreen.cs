/*
 * Exposes on-screen buttons as the same jump and horizontal input as the device controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerControllerScreen : ScreenSingleton<PlayerControllerScreen>, IPlayerController
{
    [SerializeField] private StatedButton jumpButton = default;
    [SerializeField] private StatedButton leftButton = default;
    [SerializeField] private StatedButton rightButton = default;

	//================================
	
	public bool JumpIsPressed
    {
        get { return jumpButton.IsPressed; }
    }

    public float HorizontalAxis
    {
		get
		{
			// Left sets -1 and right adds 1, so both pressed gives 0, one button gives ±1, and
			// neither gives 0.
			int axis = 0;
			if (leftButton.IsPressed)
				axis = -1;
			if (rightButton.IsPressed)
				axis++;
			return axis;
		}
    }
}

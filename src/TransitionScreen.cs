/*
 * Scene-change cover screen; other screens use its single Instance to hide scene loads behind it.
 */
using UnityEngine;

public class TransitionScreen : ScreenSingleton<TransitionScreen>
{
    
}

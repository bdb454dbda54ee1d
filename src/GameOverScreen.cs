/*
 * Game-over screen; its replay and menu buttons come from ReplayScreen, and Instance from
 * ScreenSingleton.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScreen : ReplayScreen<GameOverScreen>
{
    
}

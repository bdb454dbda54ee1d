/*
 * Victory screen; its replay and menu buttons come from ReplayScreen.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinScreen : ReplayScreen<WinScreen>
{	
    
}

/*
 * Plays the game through the host's frame loop and checks scene names, screen states, animator
 * states, player position and HUD text after counted frames. Each test starts from a reset host
 * and the program's setup. It loads a scene by build index and then drives input by setting axes,
 * pressing buttons or invoking button click events. The helpers place the player at fixed level
 * positions: 28 to reach the win area and 17 to go over the ledge at 18. They then hold right
 * until a target x, so most assertions depend on the level's layout and on frame counts.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The jobs of the game, through the example's scenes loaded by build index.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the static host state left by the
	/// previous test before setup runs again.
	/// </summary>
	public GameTests()
	{
		Host.Reset();
		Program.Setup();
	}

	internal static void Frames(int count)
	{
		// A count of zero or less runs no frame.
		for (; count > 0; count--)
			Host.RunFrame();
	}

	// The level, with the player spawned and idle.
	private static Player Level()
	{
		// The first test shows that a load needs about twenty frames before the transition ends
		// and the player becomes active. The forty frames here also cover the spawn. The call
		// below passes no true because the player is active by then, while the tests that look
		// earlier pass true.
		SceneManager.LoadScene(1);
		Frames(40);
		return Object.FindObjectsOfType<Player>()[0];
	}

	// Holds right until the player reaches x.
	private static void WalkTo(Player player, float x)
	{
		Host.SetAxis("Horizontal", 1);
		// The loop stops on the first frame where x is at least the target, so the player may be
		// slightly past it. The 600-frame cap ends a walk that is blocked instead of looping
		// forever.
		for (int frame = 0; X(player) < x && frame < 600; frame++)
			Host.RunFrame();
		// Releasing the axis keeps later frames from moving the player further.
		Host.SetAxis("Horizontal", 0);
	}

	// From just before the win area into it.
	private static void Win(Player player)
	{
		// Moving the player to 28 and walking to 30 enters the win area, and thirty frames let the
		// win screen open.
		player.transform.position = new Vector3(28, 0);
		WalkTo(player, 30);
		Frames(30);
	}

	// Off the ledge at x = 18 into the pit.
	private static void Fall(Player player)
	{
		// Walking from 17 to 18.5 crosses the ledge at 18, and sixty frames cover the fall until
		// the death.
		player.transform.position = new Vector3(17, 0);
		WalkTo(player, 18.5f);
		Frames(60);
	}

	private static float X(Player player)
	{
		return player.transform.position.x;
	}

	private static void Click(string name)
	{
		// This calls the click listeners directly, without the pointer handlers. A name that
		// matches no object throws here.
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
	}

	private static bool InState(Component component, string state)
	{
		return AnimatorTools.CurrentAnimationClipIs(component.GetComponent<Animator>(), Animator.StringToHash(state));
	}

	private static string HudText()
	{
		return GameObject.Find("Collected").GetComponent<Text>().text;
	}

	[Fact]
	public void PlayCoversTheLoadWithTheTransitionThenSpawnsThePlayer()
	{
		// The title needs frames to start before Play is clicked. The new scene is active after
		// twenty frames but not after ten, and the transition screen still covers it with the
		// player inactive.
		SceneManager.LoadScene(0);
		Frames(2);
		Click("Play");
		Frames(10);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Frames(10);
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		Assert.True(TransitionScreen.Instance.gameObject.activeSelf);
		Player player = Object.FindObjectsOfType<Player>(true)[0];
		Assert.False(player.gameObject.activeSelf);

		Frames(20);
		Assert.False(TransitionScreen.Instance.gameObject.activeSelf);
		Assert.True(player.gameObject.activeSelf);
		Frames(40);
		Assert.True(InState(player, "Player_Idle"));
		Assert.True(Hud.Instance.IsOpened && PlayerControllerScreen.Instance.IsOpened);
		Assert.Equal("Collected: 0/3", HudText());
	}

	[Fact]
	public void PlayerMovesRightWithTheAxisAndTheRightButtonAndStopsAtTheWall()
	{
		Player player = Level();
		Host.SetAxis("Horizontal", 1);
		Frames(20);
		Assert.True(X(player) > 1);
		Host.SetAxis("Horizontal", 0);
		// The right button is pressed with null event data and never released. The 200 frames walk
		// the player into the wall, and the expected 11.6 is checked to three decimals.
		GameObject.Find("Right").GetComponent<StatedButton>().OnPointerDown(null);
		Frames(200);
		Assert.Equal(12 - .4f, X(player), 3);
	}

	[Fact]
	public void JumpClearsTheWallAndLandsWithNoSecondJumpInTheAir()
	{
		Player player = Level();
		// The jump starts at 11.6, the same spot where the walk test stops against the wall.
		WalkTo(player, 11.6f);
		Host.SetAxis("Horizontal", 1);
		Host.PressButton("Jump");
		Frames(20);
		Assert.True(player.transform.position.y > 1);
		float rising = player.Velocity.y;
		// A second press in the air must not raise the rising speed. One frame later the vertical
		// velocity has to be lower than before.
		Host.PressButton("Jump");
		Frames(1);
		Assert.True(player.Velocity.y < rising);

		Frames(40);
		Assert.True(X(player) > 12.5f);
		Assert.Equal(0, player.transform.position.y);
	}

	[Fact]
	public void CollectibleTouchedIsDestroyedAndCounted()
	{
		Player player = Level();
		WalkTo(player, 3.5f);
		// Walking to 3.5 passes the first collectible, and one more frame lets its destruction
		// take effect, which leaves two of three.
		Frames(1);
		Assert.Equal(2, Object.FindObjectsOfType<Collectible>().Length);
		Assert.Equal("Collected: 1/3", HudText());
	}

	[Fact]
	public void SignShowsWhileThePlayerIsInItsTrigger()
	{
		Player player = Level();
		Animator sign = GameObject.Find("Sign").GetComponent<Animator>();
		// The sign is shown at 9.5 and hidden again by 11, once the player leaves its trigger.
		WalkTo(player, 9.5f);
		Assert.True(InState(sign, "Shown"));
		WalkTo(player, 11);
		Assert.True(InState(sign, "Hidden"));
	}

	[Fact]
	public void WinAreaOpensWinScreenWhoseButtonsReplayOrGoToTheMenu()
	{
		Player player = Level();
		Win(player);
		Assert.True(WinScreen.Instance.IsOpened);
		float x = X(player);
		// While the win screen is open, holding right for twenty frames must not move the player.
		Host.SetAxis("Horizontal", 1);
		Frames(20);
		Assert.Equal(x, X(player), 3);

		Click("Replay");
		Frames(1);
		// Unity objects convert to false once destroyed, so this checks that the replay removed
		// the old player within one frame. The new player is looked up with true because it is
		// still inactive under the transition.
		Assert.False(player);
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		player = Object.FindObjectsOfType<Player>(true)[0];
		Frames(40);
		Win(player);
		Click("Menu");
		Frames(20);
		Assert.True(TitleScreen.Instance.IsOpened);
	}

	[Fact]
	public void QuitOnTheTitleEndsTheLoop()
	{
		StringWriter output = new StringWriter();
		Program.Run(new StringReader("click Quit\nwait\n"), output);
		Assert.True(Host.QuitRequested);
		// Trim removes the trailing newline before the split, so a final empty entry is not
		// counted as a line.
		Assert.Equal(2, output.ToString().Trim().Split('\n').Length);
	}

	[Fact]
	public void CameraClosesInOnThePlayer()
	{
		Player player = Level();
		Transform camera = GameObject.Find("Camera").transform;
		WalkTo(player, 5);
		// The gap must shrink below half within thirty frames, while the camera's z stays at -10.
		float gap = X(player) - camera.position.x;
		Frames(30);
		Assert.True(X(player) - camera.position.x < gap / 2);
		Assert.Equal(-10, camera.position.z);
	}

	[Fact]
	public void FallingIntoThePitOpensGameOverScreenAndStopsThePlayer()
	{
		Player player = Level();
		Fall(player);
		Assert.True(GameOverScreen.Instance.IsOpened);
		Assert.True(InState(player, "Die"));
		// After death the y position must stay fixed for ten frames.
		float y = player.transform.position.y;
		Frames(10);
		Assert.Equal(y, player.transform.position.y);

		Click("Replay");
		Frames(1);
		Assert.False(player);
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void GodModeSparesThePlayer()
	{
		Player player = Level();
		// With the godMode field set, the fall carries the player below -4 and the game over
		// screen stays inactive.
		Program.Set(player, "godMode", true);
		Fall(player);
		Assert.False(GameOverScreen.Instance.gameObject.activeSelf);
		Assert.True(player.transform.position.y < -4);
	}

	[Fact]
	public void DyingWithNoGameOverScreenLoadsTheSceneAgain()
	{
		Player player = Level();
		// Without a game over screen, dying has to reload the level by itself.
		Object.Destroy(GameOverScreen.Instance.gameObject);
		Fall(player);
		Assert.False(player);
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CreditsThenBackLeavesTheTitleShowing()
	{
		SceneManager.LoadScene(0);
		Frames(1);
		Click("Credits");
		Frames(1);
		Assert.True(GameObject.Find("CreditsScreen"));
		// No frame runs between Back and the checks, so the credits screen must go away and the
		// title must show at once.
		Click("Back");
		Assert.False(GameObject.Find("CreditsScreen"));
		Assert.True(TitleScreen.Instance.IsOpened);
	}
}

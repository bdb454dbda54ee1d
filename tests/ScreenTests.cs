/*
 * Builds single screens and controllers through the host, without loading scenes. The tests check
 * when CanvasScreen runs the actions given to OpenThen and CloseThen, how the start flags set a
 * screen's state, what ScreenSingleton does with a second instance, and how the player controllers
 * combine their inputs. Screen<T> names the object after its type, passes name and value pairs for
 * fields, and runs one frame so the start state is applied before the test looks at it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// CanvasScreen's and ScreenSingleton's rules and the player controllers, on objects each test composes.
public class ScreenTests
{
	public ScreenTests()
	{
		Host.Reset();
	}

	// A screen of the example's, after its first frame.
	private static T Screen<T>(params object[] fields) where T : CanvasScreen
	{
		T screen = null;
		// The fields alternate names and values, for example ("forceClosedStateOnStart", true,
		// "autoDisableOnClosedState", false) sets two fields.
		Host.Build(() => screen = Program.Screen<T>(typeof(T).Name, fields));
		Host.RunFrame();
		return screen;
	}

	[Fact]
	public void OpenThenRunsAtOnceWhenOpenedElseOnceOpenedIsReached()
	{
		CanvasScreen screen = Screen<CanvasScreen>("forceOpenedStateOnStart", true);
		int runs = 0;
		// An already opened screen runs the action at once, before any frame.
		screen.OpenThen(() => runs++);
		Assert.Equal(1, runs);

		screen.gameObject.SetActive(false);
		// On an inactive screen, OpenThen reactivates it at once but holds the action until the
		// screen is opened, which takes between ten and twenty frames.
		screen.OpenThen(() => runs++);
		Assert.True(screen.gameObject.activeSelf);
		GameTests.Frames(10);
		Assert.Equal(1, runs);
		GameTests.Frames(10);
		Assert.Equal(2, runs);
		Assert.True(screen.IsOpened);

		// Active but closed: no OnEnable comes, the action still waits for Opened.
		CanvasScreen kept = Screen<CanvasScreen>("forceClosedStateOnStart", true, "autoDisableOnClosedState", false);
		kept.OpenThen(() => runs++);
		GameTests.Frames(20);
		Assert.Equal(3, runs);
	}

	[Fact]
	public void CloseThenRunsAtOnceWhenClosedElseDisablesTheScreenOnClosedThenRunsTheQueue()
	{
		int runs = 0;
		CanvasScreen inactive = Screen<CanvasScreen>("forceClosedStateOnStart", true);
		// A screen that is closed, whether inactive or kept active, runs the action at once, so
		// both count before any frame.
		inactive.CloseThen(() => runs++);
		CanvasScreen closed = Screen<CanvasScreen>("forceClosedStateOnStart", true, "autoDisableOnClosedState", false);
		closed.CloseThen(() => runs++);
		Assert.Equal(2, runs);

		CanvasScreen screen = Screen<CanvasScreen>("forceOpenedStateOnStart", true);
		// Both queued actions wait for the close. After ten frames neither has run. After twenty
		// both have run, and the screen was disabled by then.
		screen.CloseThen(() => runs++);
		screen.CloseThen(() => runs++);
		GameTests.Frames(10);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(2, runs);
		GameTests.Frames(10);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal(4, runs);
	}

	[Fact]
	public void StartForcesTheOpenedOrClosedState()
	{
		Assert.True(Screen<CanvasScreen>("forceOpenedStateOnStart", true).IsOpened);
		Assert.False(Screen<CanvasScreen>("forceClosedStateOnStart", true).gameObject.activeSelf);
		CanvasScreen kept = Screen<CanvasScreen>("forceClosedStateOnStart", true, "autoDisableOnClosedState", false);
		Assert.True(kept.gameObject.activeSelf && kept.IsClosed);
		// Both set: closed wins.
		Assert.False(Screen<CanvasScreen>("forceOpenedStateOnStart", true, "forceClosedStateOnStart", true).gameObject.activeSelf);
	}

	[Fact]
	public void ScreenSingletonDestroysTheOtherOrItselfByMode()
	{
		TransitionScreen first = Screen<TransitionScreen>();
		TransitionScreen second = Screen<TransitionScreen>();
		// In the default mode the newer screen destroys the older one and becomes the instance.
		// With WARN_USER_IF_OTHER_SISTER_EXIST the newer one destroys itself, and the earlier
		// instance stays.
		Assert.False(first);
		Assert.Same(second, TransitionScreen.Instance);

		TransitionScreen third = Screen<TransitionScreen>("singletonMode", SingletonMode.WARN_USER_IF_OTHER_SISTER_EXIST);
		Assert.False(third);
		Assert.Same(second, TransitionScreen.Instance);
	}

	[Fact]
	public void ControllersClampSumAndCombineTheirInputs()
	{
		BasicPlayerController basic = ScriptableObject.CreateInstance<BasicPlayerController>();
		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Horizontal_2", 1);
		// With both axes at 1 the value is clamped to 1. With the second axis at -1 the expected
		// value is .6, checked to four decimals.
		Assert.Equal(1, basic.HorizontalAxis);
		Host.SetAxis("Horizontal_2", -1);
		Assert.Equal(.6f, basic.HorizontalAxis, 4);

		PlayerControllerScreen pad = Screen<PlayerControllerScreen>();
		StatedButton left = new GameObject("Left").AddComponent<StatedButton>();
		StatedButton right = new GameObject("Right").AddComponent<StatedButton>();
		Program.Set(pad, "leftButton", left, "rightButton", right);
		// Left alone gives -1 and both held give 0. Releasing left while right is still held gives
		// 1.
		left.OnPointerDown(new PointerEventData());
		Assert.Equal(-1, pad.HorizontalAxis);
		right.OnPointerDown(new PointerEventData());
		Assert.Equal(0, pad.HorizontalAxis);
		left.OnPointerUp(new PointerEventData());
		Assert.Equal(1, pad.HorizontalAxis);

		CrossPlayerController cross = new CrossPlayerController();
		Program.Set(cross, "basicController", basic, "uiController", pad);
		Host.SetAxis("Horizontal_2", 0);
		// The pad alone is at 1 here, so the expected 2 shows that the cross controller's sum is
		// not clamped to 1.
		Assert.Equal(2, cross.HorizontalAxis);
	}
}

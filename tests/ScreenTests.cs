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

	private static void Frames(int count)
	{
		for (; count > 0; count--)
			Host.RunFrame();
	}

	// A screen with the usual states, 0.25 s each, after its first frame.
	private static T Screen<T>(params object[] fields) where T : CanvasScreen
	{
		T screen = null;
		Host.Build(() =>
		{
			screen = new GameObject(typeof(T).Name).AddComponent<T>();
			RuntimeAnimatorController states = new RuntimeAnimatorController();
			states.AddState("Opening", .25f, "Opened");
			states.AddState("Opened", 0);
			states.AddState("Closing", .25f, "Closed");
			states.AddState("Closed", 0);
			states.AddTransition("Opened", "Close", "Closing");
			states.AddTransition("Closed", "Open", "Opening");
			screen.GetComponent<Animator>().runtimeAnimatorController = states;
			for (int i = 0; i < fields.Length; i += 2)
				Set(screen, (string)fields[i], fields[i + 1]);
		});
		Host.RunFrame();
		return screen;
	}

	private static void Set(object target, string field, object value)
	{
		System.Type type = target.GetType();
		while (type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
			type = type.BaseType;
		type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	[Fact]
	public void OpenThenRunsAtOnceWhenOpenedElseOnceOpenedIsReached()
	{
		CanvasScreen screen = Screen<CanvasScreen>("forceOpenedStateOnStart", true);
		int runs = 0;
		screen.OpenThen(() => runs++);
		Assert.Equal(1, runs);

		screen.gameObject.SetActive(false);
		screen.OpenThen(() => runs++);
		Assert.True(screen.gameObject.activeSelf);
		Frames(10);
		Assert.Equal(1, runs);
		Frames(10);
		Assert.Equal(2, runs);
		Assert.True(screen.IsOpened);
	}

	[Fact]
	public void CloseThenRunsAtOnceWhenClosedElseDisablesTheScreenOnClosedThenRunsTheQueue()
	{
		int runs = 0;
		CanvasScreen inactive = Screen<CanvasScreen>("forceClosedStateOnStart", true);
		inactive.CloseThen(() => runs++);
		CanvasScreen closed = Screen<CanvasScreen>("forceClosedStateOnStart", true, "autoDisableOnClosedState", false);
		closed.CloseThen(() => runs++);
		Assert.Equal(2, runs);

		CanvasScreen screen = Screen<CanvasScreen>("forceOpenedStateOnStart", true);
		screen.CloseThen(() => runs++);
		screen.CloseThen(() => runs++);
		Frames(10);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(2, runs);
		Frames(10);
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
		Assert.Equal(1, basic.HorizontalAxis);
		Host.SetAxis("Horizontal_2", -1);
		Assert.Equal(.6f, basic.HorizontalAxis, 4);

		PlayerControllerScreen pad = Screen<PlayerControllerScreen>();
		StatedButton left = new GameObject("Left").AddComponent<StatedButton>();
		StatedButton right = new GameObject("Right").AddComponent<StatedButton>();
		Set(pad, "leftButton", left);
		Set(pad, "rightButton", right);
		left.OnPointerDown(new PointerEventData());
		Assert.Equal(-1, pad.HorizontalAxis);
		right.OnPointerDown(new PointerEventData());
		Assert.Equal(0, pad.HorizontalAxis);
		left.OnPointerUp(new PointerEventData());
		Assert.Equal(1, pad.HorizontalAxis);

		CrossPlayerController cross = new CrossPlayerController();
		Set(cross, "basicController", basic);
		Set(cross, "uiController", pad);
		Host.SetAxis("Horizontal_2", 0);
		Assert.Equal(2, cross.HorizontalAxis);
	}
}

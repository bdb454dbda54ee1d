public interface IPlayerController
{
	bool JumpIsPressed { get; }
	float HorizontalAxis { get; }
}

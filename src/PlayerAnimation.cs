/// <summary>
/// Car animations, in the order of PlayerAnimator.animations.
/// </summary>
public enum PlayerAnimation {
	Idle,
	Walk,
	Run,
	TurnLeft,
	TurnRight,
	TurnLeftBack,
	TurnRightBack,
	Crash,
	CrashAlt,
	Total
}

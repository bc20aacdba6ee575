/// <summary>
/// An enum with one member, TimerDecreaseSpeed, which is also the name Scenes gives the
/// GameManager's TimerEvent object.
/// </summary>
public enum TimerType {
	TimerDecreaseSpeed
}

public enum TimerType {
	TimerDecreaseSpeed
}

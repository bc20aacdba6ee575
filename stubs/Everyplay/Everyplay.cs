// Stand-in for the Everyplay gameplay-recording SDK: prints what it records and plays.
using System;

public static class Everyplay
{
	public static event Action RecordingStarted;
	public static event Action RecordingStopped;

	public static void StartRecording()
	{
		Console.WriteLine("[record] started");
		RecordingStarted?.Invoke();
	}

	public static void StopRecording()
	{
		Console.WriteLine("[record] stopped");
		RecordingStopped?.Invoke();
	}

	public static void PauseRecording()
	{
		Console.WriteLine("[record] paused");
	}

	public static void ResumeRecording()
	{
		Console.WriteLine("[record] resumed");
	}

	public static void SetMetadata(string key, object value)
	{
		Console.WriteLine("[record] " + key + " = " + value);
	}

	/// <summary>
	/// This only prints; the real SDK opens its player to show the last recording.
	/// </summary>
	public static void PlayLastRecording()
	{
		Console.WriteLine("[record] playing the last recording");
	}
}

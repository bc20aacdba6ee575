// Stand-in for the Everyplay gameplay-recording SDK: keeps the recording's state and prints what it does.
using System;

public static class Everyplay
{
	public static event Action RecordingStarted;
	public static event Action RecordingStopped;

	static bool recording, paused;

	public static bool IsRecording() { return recording; }
	public static bool IsPaused() { return paused; }

	public static void StartRecording()
	{
		recording = true;
		paused = false;
		Console.WriteLine("[record] started");
		RecordingStarted?.Invoke();
	}

	public static void StopRecording()
	{
		recording = false;
		paused = false;
		Console.WriteLine("[record] stopped");
		RecordingStopped?.Invoke();
	}

	public static void PauseRecording()
	{
		paused = recording;
		Console.WriteLine("[record] paused");
	}

	public static void ResumeRecording()
	{
		paused = false;
		Console.WriteLine("[record] resumed");
	}

	public static void SetMetadata(string key, object value)
	{
		Console.WriteLine("[record] " + key + " = " + value);
	}

	public static void PlayLastRecording()
	{
		Console.WriteLine("[record] playing the last recording");
	}
}

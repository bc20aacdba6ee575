/*
 * Tracks Everyplay recording state in flags and survives scene loads. It subscribes to the
 * recording events in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class EveryPlayManager : MonoBehaviour {

	// singleton instance
	internal static EveryPlayManager instance;

	bool isRecording;
	bool isPaused;
	bool isRecordingFinished;

	public bool showUploadStatus = true;

	// awake
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this.gameObject); 

		Everyplay.RecordingStarted += RecordingStarted;
		Everyplay.RecordingStopped += RecordingStopped;
	}

	// destroy this
	void OnDestroy () {
		Everyplay.RecordingStarted -= RecordingStarted;
		Everyplay.RecordingStopped -= RecordingStopped;
	}

	// recording started
	void RecordingStarted () {
		isRecording = true;
		isPaused = false;
		isRecordingFinished = false;
	}

	// recording stopped
	void RecordingStopped () {
		// isPaused keeps its last value here; only RecordingStarted clears it.
		isRecording = false;
		isRecordingFinished = true;
	}
}

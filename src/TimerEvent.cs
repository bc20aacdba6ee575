/*
 * Between StartTimer and EndTimer, calls GameManager.TimerEvent with timerType once per interval,
 * with the first call one interval after start.
 */
using UnityEngine;

public class TimerEvent : MonoBehaviour {
		
		private float nextTime=0;
		public TimerType timerType;
		private bool isTimeRunning=false;
		public float interval = 0.25f;
		
		public void StartTimer(){
			nextTime=Time.time + interval;
			isTimeRunning=true;
		}
		public void EndTimer(){
			isTimeRunning=false;
		}
		
		void Update () {
			if(isTimeRunning){
				if(Time.time >= nextTime){
					nextTime=Time.time +interval;
					GameManager.instance.TimerEvent(timerType);
				}
			}
		}
}

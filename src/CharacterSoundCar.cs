using UnityEngine;

public class CharacterSoundCar : CharacterSound {
		
		private Player player;
		private bool isMoving;
		

		void Awake () {
			player=gameObject.GetComponent<Player>();
		}
		
		/// <summary>
		/// isMoving turns on only with hasSFX, so silent cars never get their pitch updated.
		/// </summary>
		public override void StartMovement () {
			if(hasSFX){
				audio.Play();
				isMoving=true;
			}
		}
		
		public override void StopMovement () {
			if(hasSFX){
				audio.Stop();
				isMoving=false;
			}
		}
		/// <summary>
		/// Pitch rises from 1 to 2 within each gear band. With gearRatio 0,40,80 and speed 60, min
		/// is 40, max is 80, and pitch is 1.5. At or past the last entry the last band is used.
		/// </summary>
		private void MovementSound () {
			
			int n;
			
			for(n=0;n<player.gearRatio.Length-1;n++){
				if(player.gearRatio[n]>player.playerSpeed){
					break;
				}
			}
			float min=0;
			float max=0;
			if(n!=0){
				min=player.gearRatio[n-1];
			}
			max=player.gearRatio[n];
			float pitch=((player.playerSpeed-min)/(max-min))+1;
			
			audio.pitch=pitch;
		}
		
		void Update () {
			if(isMoving){
				MovementSound();
			}
		}
				
}

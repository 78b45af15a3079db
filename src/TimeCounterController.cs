/*
 * Runs a countdown timer shown as a zero-padded label and a rotating pin. It signals a
 * PlayMakerFSM at start, at time-up and when leftover time is converted to coins. StartTimer must
 * run before TickTack or TimeToCoin, because it fetches the FSM they use. The time property
 * truncates the float remaining seconds to whole seconds.
 */
using UnityEngine;
using System.Collections;

public class TimeCounterController : MonoBehaviour 
{
		public int initTime = 100;
		public UILabel timeLabel;
		public GameObject pin;
		private PlayMakerFSM playMakerFsm;
	
		/// <summary>
		/// 3.6 degrees per unit. A time of 50 turns the pin to 180 degrees, and 100 turns it a full
		/// circle.
		/// </summary>
		private float minutesToDegrees = 360f / 100; 
	
		private bool _isPause = false;
		private float _lastTime;
	
		void Awake()
		{
				timeLabel.text = initTime.ToString ();
				// Runs before StartTimer, while _lastTime is still 0, so the pin starts at 0
				// degrees.
				pin.gameObject.transform.localRotation = Quaternion.Euler(0,0, time * minutesToDegrees); 
		}

		public void StartTimer()
		{
				playMakerFsm = GetComponent<PlayMakerFSM>();
				playMakerFsm.Fsm.Event("EVT_TIME_INIT");
		
				_isPause = false;
				timeLabel.color = new Color32 (255, 255, 255, 255);
		
				_lastTime = initTime;	 
				if (timeLabel != null)
						timeLabel.text = getTimeString (time);
		
				// Started by name, with game start fired half a second after the init event.
				StartCoroutine ("_startGame");
		}

		IEnumerator _startGame()
		{
				yield return new WaitForSeconds (0.5f);	
				playMakerFsm.Fsm.Event("EVT_GAME_START");
		}
	
		public void Pause()
		{
				_isPause = true;
		}
	
		public void Resume()
		{
				_isPause = false;
		}
	
		private string getTimeString(int time)
		{
				// Pads to three digits, so 7 shows as "007".
				return time.ToString ().PadLeft (3, '0');
		}
	
		public void TickTack()
		{
		 		if(_isPause)
					return;
		
				if(time != 0){
						// Subtracts this frame's delta. The count is in seconds only if this is
						// called once per frame.
						_lastTime -= Time.deltaTime;
			
						// Above 31 it is white, above 11 pale red, above 4 red, and bright red for
						// the rest.
						if(_lastTime > 31){
								timeLabel.color = new Color32 (255,255,255,255);
						}else if(_lastTime > 11){
								timeLabel.color = new Color32 (238, 163, 163,255);
						}else if(_lastTime > 4){
								timeLabel.color = new Color32 (223, 102, 102,255);
						}else{
								timeLabel.color = new Color32 (255, 19, 19,255);
						}
				}
				else
				{
						// Fired on every unpaused call while time is 0, not only once.
						playMakerFsm.Fsm.Event ("EVT_TIME_UP");
				}

				if(timeLabel != null)
						timeLabel.text = getTimeString(time);

				pin.gameObject.transform.localRotation = Quaternion.Euler(0,0, time * minutesToDegrees); 
		}
	
		/// <summary>
		/// Drains one unit per call and never goes below 0. On reaching 0 it fires COIN_COUNT_COMP,
		/// and it keeps firing on each later call.
		/// </summary>
		public void TimeToCoin()
		{
				if (time > 0)
						time -= 1;
		
				if (time < 0)
						time = 0;
		 
				if (time == 0)
						playMakerFsm.Fsm.Event ("COIN_COUNT_COMP");
		
				if (timeLabel != null)
						timeLabel.text = time.ToString ();
		}

		public int time
		{
				get
				{
						return (int)_lastTime;
				}
				set
				{
						_lastTime = value;
				}
		}
}

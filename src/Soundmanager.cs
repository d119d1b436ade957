/*
 * Plays the click and background sounds under the shared Ismute flag, which reaches the sources'
 * mute only when Checksoundsnow runs, as Start does.
 */
using System;
using UnityEngine;

public class Soundmanager : MonoBehaviour 
{
		public static bool Ismute;
		public AudioSource _Clicksound;
		public AudioSource _Bgsound;

		// The background sound moves to this volume at one unit a second.
		private float Bgvolume=1;

		void Start()
		{
				Checksoundsnow();
				_Bgsound.Play();
		}

		void Update()
		{
				// Clamp changes the volume by at most deltaTime a frame, so going from 1 to a
				// target of 0 takes 1 s.
				_Bgsound.volume=Math.Clamp(Bgvolume,_Bgsound.volume-Time.deltaTime,_Bgsound.volume+Time.deltaTime);
		}

		public void Clicksound()
		{
				if(!Ismute)
				{
						_Clicksound.Play();
				}
		}

		public void Checksoundsnow()
		{
				_Clicksound.mute=Ismute;
				_Bgsound.mute=Ismute;
		}

		public void Fadeinsound()
		{
				Bgvolume=1;
		}

		public void Fadeoutsound()
		{
				Bgvolume=0;
		}
}

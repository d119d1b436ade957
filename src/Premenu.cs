/*
 * Startup scene script: seeds default save data, keeps the screen awake, starts Play Games sign-in
 * when not signed in, and loads the Menu scene after 3 seconds.
 */
using UnityEngine;
using Prime31;

public class Premenu : MonoBehaviour 
{
		void Awake()
		{
				Menupage.Initializedatanow();
				// Keeps the screen from dimming or sleeping.
				Screen.sleepTimeout=SleepTimeout.NeverSleep;
				CancelInvoke("Loadlevlnow");
				Invoke("Loadlevlnow",3);
		}

		void Start()
		{	
			if(PlayGameServices.isSignedIn()==false)
		    {
				PlayGameServices.authenticate();
		    }		
		}
		void Loadlevlnow()
		{
				Application.LoadLevel("Menu");
		}

}

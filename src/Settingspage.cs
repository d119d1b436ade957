/*
 * Settings panel that slides in from x -1500, toggles the static Soundmanager mute flag and
 * updates the button sprite to match, and returns to the menu by reactivating Menupage and sliding
 * itself out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settingspage : MonoBehaviour {

		private Vector3 Initialpos;
		public GameObject _Menuobj;

		public Sprite _Mutetex;
		public Sprite _Unmutetex;
		public Image _Mutebutton;

		public Soundmanager _Soundmanager;

		// Use this for initialization
		void Awake () 
		{
				Initialpos=transform.localPosition;

				Vector3 _pos=transform.localPosition;
				_pos.x=-1500;
				transform.localPosition=_pos;

				// Starts hidden; Menupage activates it before calling Settingsopen.
				gameObject.SetActive(false);
		}

		public void Mutefunction()
		{
				// The click sound plays only on the unmute path, after the flag is cleared.
				if(Soundmanager.Ismute)
				{
						Soundmanager.Ismute=false;
						_Soundmanager.Clicksound();
				}
				else
				{
						Soundmanager.Ismute=true;
				}

				_Soundmanager.Checksoundsnow();
				Checkmutetexture();
		}

		void Checkmutetexture()
		{
				// Muted shows _Unmutetex; unmuted shows _Mutetex.
				if(Soundmanager.Ismute)
				{
						_Mutebutton.sprite=_Unmutetex;
				}
				else
				{
						_Mutebutton.sprite=_Mutetex;
				}
		}

		public void Openmenu()
		{
				_Menuobj.SetActive(true);
				_Menuobj.GetComponent<Menupage>().Menuup();
				Settingsclose();
				_Soundmanager.Clicksound();
		}

		public void Settingsopen()
		{
				iTween.MoveTo(gameObject,iTween.Hash("x",Initialpos.x,"time",0.35,"delay",0.25,"easetype","easeoutback","islocal",true));
			// The sprite is refreshed on every open because Ismute is a public static and can be
			// changed from other code.
			Checkmutetexture();

		}

		public void Moregamesopen()
		{
				Debug.Log ("Moregames");
				gameConfigs.moreGames();
		}

		public void Settingsclose()
		{
				iTween.MoveTo(gameObject,iTween.Hash("x",-1500,"time",0.15,"delay",0,"easetype","easeoutback","islocal",true));
				
				CancelInvoke("Disableit");
				Invoke("Disableit",0.15f);
		}

		void Disableit()
		{
				gameObject.SetActive(false);
		}
}

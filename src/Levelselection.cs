/*
 * Slides the level list in from x = -1500 and out again with iTween. Awake stores the panel's
 * place, parks it off screen and hides it. Levelsopen then tweens it back to the stored x after a
 * 0.25 s delay. Choosing an unlocked level records it and opens the upgrade page, and going back
 * reopens the menu. Both slide the panel out and hide it once the 0.15 s tween ends.
 */
using UnityEngine;

public class Levelselection : MonoBehaviour 
{
		private Vector3 Initialpos;
		public GameObject _Menuobj;
		public GameObject _Upgradeobj;
		public Soundmanager _Soundmanager;

		void Awake()
		{
				Initialpos=transform.localPosition;

				Vector3 _pos=transform.localPosition;
				_pos.x=-1500;
				transform.localPosition=_pos;

				gameObject.SetActive(false);
		}

		public void Levelsopen()
		{
				iTween.MoveTo(gameObject,iTween.Hash("x",Initialpos.x,"time",0.35,"delay",0.25,"easetype","easeoutback","islocal",true));
		}

		public void Selectlevel(int Levelnumber)
		{
				// Levels above the highest unlocked one stay locked.
				if(Levelnumber>PlayerPrefs.GetInt(Menupage.Totallevelsunlocked))
				{
						return;
				}
				Menupage.Levelselected=Levelnumber;

				_Upgradeobj.SetActive(true);
				_Upgradeobj.GetComponent<Upgradepage>().Upgradeopen();

				if(Menucamfollow.Obj)
				{
						Menucamfollow.Obj.Moveupgradepos();
				}

				Levelsclose();
				_Soundmanager.Clicksound();
		}

		public void Openmenu()
		{
				_Menuobj.SetActive(true);
				_Menuobj.GetComponent<Menupage>().Menuup();
				Levelsclose();
				_Soundmanager.Clicksound();
		}

		void Levelsclose()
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

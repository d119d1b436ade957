/*
 * Character upgrade page: browses character slots by _count and shows each one's image, skin
 * textures, wings and price. A slot is unlocked by spending saved cash or through the store, share
 * or rewarded-video routes. Ownership lives in the digit string under
 * Menupage.Totalupgradeunlocked, read and written by slot index. Checkcharnow is the refresh that
 * navigation and purchases call to rebuild the buttons and visuals for the current slot. The last
 * owned slot shown becomes the character Gogolevelnow takes into play.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Upgradepage : MonoBehaviour {

		

		public Image _Upgradecharimg;
		public Sprite[] Totalupgradeimgs;
		public int[] Totalcosttexts;
		public Text _costtext;
		public Text _Watchcounttext;
		public Text _Availablecosttext;
		/// <summary>
		/// Index of the slot on screen; Prevclick and Nextclick keep it within 0 to
		/// Totalupgradeimgs.Length - 1.
		/// </summary>
		public int _count;
	
		public GameObject _Storeobj;
		public GameObject _Levelobj;
		public GameObject Playbtn;
		public GameObject Buybtn;
		public GameObject _Loadingset;

		public GameObject _Unlockallcharbtn;
		public GameObject _Watchvideobtn;
		public GameObject _FBbtn;
		public GameObject _Costbar;
		public GameObject[] _wingobjs;

		public Animator _Charanim;

		private Vector3 Initialpos;
		public Soundmanager _Soundmanager;

		//Skincolors
		public Material Body1,Body2,Bagmat,Helmetmat;
		public Texture[] Bagtextures,Charactertexture1,Chartexture2,Helmettextures;
		public static string Checkvideoreward="Unlockreward";

		/// <summary>
		/// Last owned slot that Checkcharnow displayed; it is 0-based, so Gogolevelnow adds 1.
		/// </summary>
		private int Unlockedcharnumber;
		public static Upgradepage Obj;
		void Awake()
		{
				Obj=this;	
		}
		// Use this for initialization
		void Start () 
		{
				// Checkcharnow runs while the object is still active; then the panel is parked at
				// x -1500 and hidden.
				_count=0;
				Checkcharnow();

				//Initaillized Position
				Initialpos=transform.localPosition;

				Vector3 _pos=transform.localPosition;
				_pos.x=-1500;
				transform.localPosition=_pos;
				gameObject.SetActive(false);
		}

		public void showlevlselectionpage()
		{
				_Levelobj.SetActive(true);
				_Levelobj.GetComponent<Levelselection>().Levelsopen();

				if(Menucamfollow.Obj)
				{
						Menucamfollow.Obj.Movenormalpos();
				}

				Upgradeclose();
				// Leaving the page drops any preview of an unowned slot and returns to the last
				// owned one.
				_count=Unlockedcharnumber;
				Disablewings(true);

				Checkcharnow();
				
				_Soundmanager.Clicksound();

		}

		//Open Storepage
		public void Showstorepage()
		{
				_Storeobj.SetActive(true);
				_Storeobj.GetComponent<Storepage>().Storeopen();
				Upgradeclose();
				_Soundmanager.Clicksound();
		}
		//Arrow movements
		public void Prevclick()
		{
				if(_count>0)
				{
						_count-=1;
						Checkcharnow();
						_Charanim.SetTrigger("Stunt2");
						_Soundmanager.Clicksound();
				}
		}

		public void Nextclick()
		{
				if(_count<Totalupgradeimgs.Length-1)
				{
						_count+=1;
						Checkcharnow();
						_Charanim.SetTrigger("Stunt2");
						_Soundmanager.Clicksound();
				}
		}

		public void Purchasesuits()
		{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[6]);
		}

		public void Fbshare()
		{
			if(AdsManager.mee) {
					AdsManager.mee.ShareinUpgrade();
				}
		}

		//Checkareaonchar
		public void Checkcharnow()
		{
			// All action buttons are hidden first so that only the ones chosen below stay visible.
			Playbtn.SetActive(false);
			Buybtn.SetActive(false);
			_Watchvideobtn.SetActive(false);
			_FBbtn.SetActive(false);

				_Costbar.SetActive(true);
				// Owned slot: show Play, hide the price and remember it as the slot to play with.
				if(Getindexvalue(_count)==1)
				{
						//Acquired
						Playbtn.SetActive(true);
						_costtext.text=string.Empty;
						Unlockedcharnumber=_count;
						_Costbar.SetActive(false);
					
				}
				else
				{
						//Not Acquired
						Buybtn.SetActive(true);


					// Slot 1 is unlocked by sharing instead of buying. Slots 2 to 4 can also be
					// unlocked with videos and show the count stored under their Charcount keys,
					// which are 5, 7 and 9 on a fresh install.
					switch(_count)
					{		
							case 1:
							Buybtn.SetActive(false);
							_FBbtn.SetActive(true);
							_Costbar.SetActive(false);
								break;
					case 2:
							Buybtn.SetActive(true);
							_Watchvideobtn.SetActive(true);
							_Watchcounttext.text=string.Empty+PlayerPrefs.GetInt(Menupage.Charcount_2);
							break;
					case 3:
							Buybtn.SetActive(true);
							_Watchvideobtn.SetActive(true);
							_Watchcounttext.text=string.Empty+PlayerPrefs.GetInt(Menupage.Charcount_3);
							break;
					case 4:			
							Buybtn.SetActive(true);
							_Watchvideobtn.SetActive(true);
							_Watchcounttext.text=string.Empty+PlayerPrefs.GetInt(Menupage.Charcount_4);
							break;
					}


						// The price text is set for every unowned slot, including slot 1, whose
						// cost bar is hidden.
						_costtext.text=string.Empty+Totalcosttexts[_count];
				}

				_Upgradecharimg.sprite=Totalupgradeimgs[_count];

				Checkallcharunlock();
				Disablewings(true);
			
				//Show Available Text
				Showavailabletext();
		}

		int Getindexvalue(int _Upgradenumber)
		{
				// Parses the digit at the slot index, e.g. "10000" gives 1 for slot 0 and 0 for
				// slot 2; the index must fall inside the string.
				char[] _str=PlayerPrefs.GetString(Menupage.Totalupgradeunlocked).ToCharArray();
				return(int.Parse(_str[_Upgradenumber].ToString()));
		}

		public void Unlockcharnow(int Numebertounlock)
		{
				char[] _str=PlayerPrefs.GetString(Menupage.Totalupgradeunlocked).ToCharArray();
				// Only that slot's digit changes, e.g. unlocking slot 2 turns "10000" into
				// "10100".
				_str[Numebertounlock]='1';

				PlayerPrefs.SetString(Menupage.Totalupgradeunlocked,new string(_str));
		}

		public void  Puchasecharnow()
		{
				Debug.Log("Avalilable "+Totalcosttexts[_count]+ " stored"+PlayerPrefs.GetInt(Menupage.Totalcashavailable));
				// Example: a cost of 800 with 1000 saved leaves 200 and unlocks the slot; with 500
				// saved, the store opens instead.
				if(Totalcosttexts[_count]<=PlayerPrefs.GetInt(Menupage.Totalcashavailable))
				{
						//Update the cash
						PlayerPrefs.SetInt(Menupage.Totalcashavailable,PlayerPrefs.GetInt(Menupage.Totalcashavailable)-Totalcosttexts[_count]);
						
						Unlockcharnow(_count);
						Checkcharnow();
				}
				else
				{
						Debug.Log("Open store now");
						Showstorepage();
				}
				//Soundeffect
				_Soundmanager.Clicksound();
		}

		//Go ToLevel
		public void Gogolevelnow()
		{
				_Loadingset.SetActive(true);
				// The scene name is built from the selected level, e.g. level 3 loads "Level3_1".
				Application.LoadLevel("Level"+Menupage.Levelselected+"_1");
				UIcontrol.Playernumber=Unlockedcharnumber+1;
				Debug.Log("Level "+Menupage.Levelselected);

				//Sound
				_Soundmanager.Clicksound();
		}

		public void Checkallcharunlock()
		{
				_Unlockallcharbtn.SetActive(true);
				int Unlockcount=0;
				char[] _arr=PlayerPrefs.GetString(Menupage.Totalupgradeunlocked).ToCharArray();
				for(int count=0;count<_arr.Length;count++)
				{
						if(_arr[count]=='1')
						{
								Unlockcount++;
						}
				}

				// With the five-slot default string, 5 means every slot is owned, so the
				// unlock-all button is hidden.
				if(Unlockcount>=5)
				{
						_Unlockallcharbtn.SetActive(false);
				}
		}

		public void watchvideonow()
		{
				// Only slots 2 to 4 request a rewarded video; the reward flag is set to
				// "Unlockreward" before any request.
				Upgradepage.Checkvideoreward="Unlockreward";
				switch(_count)
				{
						case 2:
					if(GoogleMobileAdsDemoScript.mee)
					{
								GoogleMobileAdsDemoScript.mee.ShowRewardBasedVideo();
					}
								break;
						case 3:
					if(GoogleMobileAdsDemoScript.mee)
					{
								GoogleMobileAdsDemoScript.mee.ShowRewardBasedVideo();
					}
								break;
						case 4:
					if(GoogleMobileAdsDemoScript.mee)
					{
								GoogleMobileAdsDemoScript.mee.ShowRewardBasedVideo();
					}
								break;
				}

				Checkcharnow();
				_Soundmanager.Clicksound();
		}

		void Disablewings(bool status)
		{
				// Each pass hides one wing and then shows the pair for _count. With status true,
				// only that pair stays visible (wings 2n and 2n+1 for slot n), so slot 4 needs at
				// least ten wing objects.
				for(int count=0;count<_wingobjs.Length;count++)
				{
						_wingobjs[count].SetActive(!status);

						switch(_count)
						{
								case 0:
										_wingobjs[0].SetActive(status);
										_wingobjs[1].SetActive(status);
										break;
								case 1:
										_wingobjs[2].SetActive(status);
										_wingobjs[3].SetActive(status);
										break;
								case 2:
										_wingobjs[4].SetActive(status);
										_wingobjs[5].SetActive(status);
										break;
								case 3:
										_wingobjs[6].SetActive(status);
										_wingobjs[7].SetActive(status);
										break;
								case 4:
										_wingobjs[8].SetActive(status);
										_wingobjs[9].SetActive(status);
										break;
						}
				}

				// All four skin arrays are indexed by _count, so each needs one entry per slot.
				Body1.mainTexture=Charactertexture1[_count];
				Body2.mainTexture=Chartexture2[_count];
				
				Bagmat.mainTexture=Bagtextures[_count];
				Helmetmat.mainTexture=Helmettextures[_count];

		}

		public void Showavailabletext()
		{
				Debug.Log("Cash "+PlayerPrefs.GetInt(Menupage.Totalcashavailable));
				// e.g. 1000 saved shows "1000 +".
				_Availablecosttext.text=string.Empty+PlayerPrefs.GetInt(Menupage.Totalcashavailable)+" +";
		}

		public void Upgradeopen()
		{
				iTween.MoveTo(gameObject,iTween.Hash("x",Initialpos.x,"time",0.35,"delay",0.25,"easetype","easeoutback","islocal",true));
		}

		public void Upgradeclose()
		{
				// Closes in 0.15 s and deactivates after the same delay.
				iTween.MoveTo(gameObject,iTween.Hash("x",-1500,"time",0.15,"easetype","easeinback","islocal",true));
				
				CancelInvoke("Disableit");
				Invoke("Disableit",0.15f);
		}

		void Disableit()
		{
				gameObject.SetActive(false);
		}
}

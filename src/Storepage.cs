/*
 * Store panel that slides in from x -1500, starts Google Play in-app purchases by item number, and
 * offers a static helper that adds to saved cash. Going back activates the upgrade page and slides
 * the store out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storepage : MonoBehaviour {

		private Vector3 Initialpos;
		public GameObject _Upgradepage;
		public Soundmanager _Soundmanager;
		public Text[] _Storecosttext;

		void Awake()
		{
				Initialpos=transform.localPosition;

				Vector3 _pos=Initialpos;
				_pos.x=-1500;
				transform.localPosition=_pos;

				// Every price label is reset to "Buy" at startup.
				for(int count=0;count<_Storecosttext.Length;count++)
				{
						_Storecosttext[count].text="Buy";
				}

				gameObject.SetActive(false);
		}

		public void Upgradepageopen()
		{
				_Upgradepage.SetActive(true);
				_Upgradepage.GetComponent<Upgradepage>().Upgradeopen();
				Storeclose();
				_Soundmanager.Clicksound();
		}

		public void Storeopen()
		{
				iTween.MoveTo(gameObject,iTween.Hash("x",Initialpos.x,"time",0.35,"delay",0.25,"easetype","easeoutback","islocal",true));
		}

		public void Storeclose()
		{
				iTween.MoveTo(gameObject,iTween.Hash("x",-1500,"time",0.15,"delay",0,"easetype","easeoutback","islocal",true));
				
				CancelInvoke("Disableit");
				Invoke("Disableit",0.15f);
		}

		void Disableit()
		{
				gameObject.SetActive(false);
		}

		/// <summary>
		/// Itemnumber is 1-based: item 1 buys allSkus[0].
		/// </summary>
		public void Purchaseitem(int Itemnumber)
		{
				Debug.Log("Item "+(Itemnumber-1));
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[Itemnumber-1]);
		}

	public static void Addcash(int _addedcash)
	{
				// Reads and rewrites saved cash, e.g. 1000 plus 500 stores 1500.
				PlayerPrefs.SetInt(Menupage.Totalcashavailable,PlayerPrefs.GetInt(Menupage.Totalcashavailable)+_addedcash);
	}
}

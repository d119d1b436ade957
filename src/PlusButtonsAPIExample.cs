/*
 * Exposes itself through mee, set in Awake, so HideButtons can deactivate every listed button.
 */
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour 
{
		public static PlusButtonsAPIExample mee;
		public GameObject[] _Plusbuttons;

		void Awake()
		{
				mee=this;
		}

		public void HideButtons()
		{
				foreach(GameObject _Button in _Plusbuttons)
				{
						_Button.SetActive(false);
				}
		}
}

/*
 * Drives the menu scene's camera and character. On start it flies the camera along a path built
 * from this object's children while the character moves to its menu spot. Each frame it keeps the
 * camera aimed at a target and turns the skybox. Menupage and Upgradepage reach the instance
 * through the static Obj to move the character between the menu spot and the upgrade spot.
 */
using UnityEngine;

public class Menucamfollow : MonoBehaviour {

		public GameObject Camobj;
		public GameObject Lookobj;
		public GameObject _playerpos;
		public GameObject _Upgradepos;
		public Vector3[] Path;
		public Animator _charanim;
		public static Menucamfollow Obj;
		/// <summary>
		/// Copy of Menupage.Islevelcomplete taken in Awake; true picks the short intro (0.5 s
		/// camera path, 1 s character move) instead of the 3 s one.
		/// </summary>
		bool _Levelcomplete;

		void Awake()
		{
				Obj=this;
				// Read before any Start: Menupage's Start resets the flag.
				_Levelcomplete=Menupage.Islevelcomplete;
		}

		// Use this for initialization
		void Start () 
		{
				// One path point per child, in child order; at least one child is needed because
				// Path[0] is read below.
				Path=new Vector3[transform.childCount];

				int Pathcount=0;
				foreach (Transform child in transform) 
				{
						Path[Pathcount]=child.transform.position;
						Pathcount++;

						// The children only mark positions, so any visible marker mesh is hidden.
						if(child.GetComponent<Renderer>())
						{
								child.GetComponent<Renderer>().enabled=false;
						}
				}

				Camobj.transform.position=Path[0];

				if(!_Levelcomplete)
				{
						iTween.MoveTo(Camobj,iTween.Hash("Path",Path,"time",3,"delay",0,"easetype","Linear"));

						iTween.MoveTo(_charanim.gameObject,iTween.Hash("position",_playerpos.transform.position,"time",3,"easetype","easeoutsine"));
				}
				else
				{
						iTween.MoveTo(Camobj,iTween.Hash("Path",Path,"time",0.5,"delay",0,"easetype","Linear"));
						
						iTween.MoveTo(_charanim.gameObject,iTween.Hash("position",_playerpos.transform.position,"time",1,"easetype","easeoutsine"));
				}

				Invoke("Flynow",0);

				Invoke("Stuntnow",10);
		
		}

		void Stuntnow()
		{
				Invoke("Stuntnow",10);
		}

		void Flynow()
		{
				_charanim.SetTrigger("Flynow");
		}

		// Update is called once per frame
		void LateUpdate () 
		{
				// Runs in LateUpdate, after all Update calls, so the aim follows this frame's
				// camera position.
				Camobj.transform.LookAt(Lookobj.transform);

				// The skybox rotation grows by 2 per second of play time, e.g. 20 at 10 s.
				RenderSettings.skybox.SetFloat("_Rotation",Time.time*2);
		}

		public void Moveupgradepos()
		{
				// Both tweens take 1 s linear, so position and facing arrive together;
				// Movenormalpos below is the same move back to _playerpos.
				iTween.MoveTo(_charanim.gameObject,iTween.Hash("position",_Upgradepos.transform.position,"time",1,"easetype","Linear"));
				iTween.RotateTo(_charanim.gameObject,iTween.Hash("rotation",_Upgradepos.transform.rotation,"time",1,"easetype","Linear"));
		}

		public void Movenormalpos()
		{
				iTween.MoveTo(_charanim.gameObject,iTween.Hash("position",_playerpos.transform.position,"time",1,"easetype","Linear"));
				iTween.RotateTo(_charanim.gameObject,iTween.Hash("rotation",_playerpos.transform.rotation,"time",1,"easetype","Linear"));
		}
}

using UnityEngine;

public class UIcontrol : MonoBehaviour 
{
		// The character the level scenes play with, 1-based.
		public static int Playernumber=1;
}

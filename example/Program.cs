// The start: does the engine's part. Loads Premenu, runs 5 s and prints the screen; then each typed
// line is a press, a finger or a wait, followed by 1 s of game time and the screen. PlayerPrefs are
// kept in playerprefs.txt between runs. The argument "levelcomplete" starts as if a level was finished.
using UnityEngine;

PlayerPrefs.Load("playerprefs.txt");
Menupage.Islevelcomplete = args.Contains("levelcomplete");
Scenes.Load("Premenu");
Host.Run(5);
Scenes.Print();
for (string line; Scenes.Level == null && (line = Console.ReadLine()) != null;)
{
	Console.WriteLine("> " + line);
	Scenes.Input(line);
	Host.Run(1);
	if (Scenes.Level == null) Scenes.Print();
}
PlayerPrefs.Save();

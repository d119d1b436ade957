// The engine's part for the start and the tests: builds the Premenu and Menu scenes from the real
// classes (blank art), turns typed lines into presses and prints the screen.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build makes the scene objects, Input turns a typed line into messages and Print lists what can
/// be seen; Level holds the one kind of scene that Build cannot make.
/// </summary>
public static class Scenes
{
	/// <summary>The level scene that was asked for (this code holds none); null until then.</summary>
	public static string Level;

	/// <summary>
	/// Build is set as the host's loader before the load, so this load uses it. Later loads the
	/// scripts ask for, such as Premenu moving on to Menu, use it too.
	/// </summary>
	public static void Load(string scene)
	{
		Host.Loader = Build;
		Host.Load(scene);
	}

	/// <summary>
	/// Only Premenu and Menu are built, and any other name is taken as a level. It is stored in
	/// Level, which ends the start's loop, and nothing is made; one test loads "Level3_1" this way
	/// with player 2.
	/// </summary>
	static void Build(string scene)
	{
		if (scene == "Premenu")
		{
			Add<Premenu>("Premenu");
			Add<Image>("Splash").sprite = new Sprite { name = "Splash" };
		}
		else if (scene == "Menu") BuildMenu();
		else
		{
			Level = scene;
			Console.WriteLine("Scene " + scene + " loaded, player " + UIcontrol.Playernumber);
		}
	}

	/// <summary>
	/// The position is set as local after parenting, so x, y and z are relative to the parent; with
	/// no parent the object stays at the root.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new() => Make(name, parent, x, y).AddComponent<T>();

	static GameObject Label(string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		var label = Add<Text>(name, parent, x, y);
		label.text = text;
		return label.gameObject;
	}

	/// <summary>
	/// A 3D button: the Renderer gives ClickButtonEffect a scale and colour to change, and "down"
	/// and "up" lines drive it.
	/// </summary>
	static void Button(string name, GameObject parent, float x)
	{
		Add<Renderer>(name, parent, x).gameObject.AddComponent<ClickButtonEffect>();
	}

	/// <summary>
	/// Names are numbered from 1: Many&lt;Sprite&gt;("Character", 5) gives Character1 to
	/// Character5, so the third character's sprite is Character3.
	/// </summary>
	static T[] Many<T>(string name, int count) where T : UnityEngine.Object, new() => Enumerable.Range(1, count).Select(i => new T { name = name + i }).ToArray();

	static void BuildMenu()
	{
		var sound = Add<Soundmanager>("Soundmanager");
		sound._Clicksound = Add<AudioSource>("Click", sound.gameObject);
		sound._Bgsound = Add<AudioSource>("Background", sound.gameObject);

		// Made before Menucamfollow: its Start, which resets Menupage.Islevelcomplete, runs first.
		var menu = Add<Menupage>("Menupage");
		menu._Soundmanager = sound;
		menu._set1 = Make("Set1", menu.gameObject);
		Button("Levelsbutton", menu._set1, -100);
		Button("Settingsbutton", menu._set1, 100);
		menu._set2 = Make("Set2", menu.gameObject);
		Button("Leaderboardbutton", menu._set2, -200);
		Button("Achievementsbutton", menu._set2, 0);
		Button("Moregamesbutton", menu._set2, 200);
		// The frames start off screen at -600 and 600; the menu's intro is expected to bring them
		// to -325 and 325.
		menu._Frame1 = Add<Renderer>("Frame1", menu.gameObject, 0, -600).gameObject;
		menu._Frame2 = Add<Renderer>("Frame2", menu.gameObject, 0, 600).gameObject;

		var cam = Add<Menucamfollow>("Menucamfollow");
		// The markers are children of the camera-follow object at local positions, and the intro
		// ends with the camera on Marker3.
		Make("Marker1", cam.gameObject, 0, 30, -60).AddComponent<Renderer>();
		Make("Marker2", cam.gameObject, 10, 15, -40).AddComponent<Renderer>();
		Make("Marker3", cam.gameObject, 0, 5, -20).AddComponent<Renderer>();
		cam.Camobj = Make("Camera");
		cam.Lookobj = Make("Lookobj", null, 0, 2);
		cam._playerpos = Make("Playerpos", null, 0, 2);
		cam._Upgradepos = Make("Upgradepos", null, 3, 2);
		cam._Upgradepos.transform.rotation.eulerAngles = new Vector3(0, 150, 0);
		var character = Make("Character", null, 0, 40, -80);
		cam._charanim = character.AddComponent<Animator>();
		var body = character.AddComponent<Renderer>();

		var levels = Add<Levelselection>("Levelselection");
		levels._Menuobj = menu.gameObject;
		levels._Soundmanager = sound;
		Label("Levels", levels.gameObject, "Levels 1 to 15");

		var settings = Add<Settingspage>("Settingspage");
		settings._Menuobj = menu.gameObject;
		settings._Soundmanager = sound;
		settings._Mutebutton = Add<Image>("Mutebutton", settings.gameObject);
		settings._Mutetex = new Sprite { name = "Mute" };
		settings._Unmutetex = new Sprite { name = "Unmute" };

		var upgrade = Add<Upgradepage>("Upgradepage");
		var page = upgrade.gameObject;
		upgrade._Soundmanager = sound;
		upgrade._Charanim = cam._charanim;
		upgrade.Playbtn = Label("Play", page, "Play", 0, -300);
		upgrade.Buybtn = Label("Buy", page, "Buy", 0, -300);
		upgrade._Watchvideobtn = Label("Watchvideo", page, "Watch video", 200, -300);
		upgrade._FBbtn = Label("Facebook", page, "Share on Facebook", 0, -300);
		upgrade._Unlockallcharbtn = Label("Unlockall", page, "Unlock all", 300, 300);
		upgrade._Loadingset = Label("Loading", page, "Loading...");
		upgrade._Loadingset.SetActive(false);
		upgrade._Costbar = Add<Image>("Costbar", page, 0, -200).gameObject;
		upgrade._Costbar.GetComponent<Image>().sprite = new Sprite { name = "Costbar" };
		upgrade._costtext = Add<Text>("Cost", upgrade._Costbar);
		upgrade._Watchcounttext = Add<Text>("Watchcount", upgrade._Watchvideobtn);
		upgrade._Availablecosttext = Add<Text>("Coins", page, 300, 400);
		upgrade._Upgradecharimg = Add<Image>("Charimage", page);
		upgrade.Totalupgradeimgs = Many<Sprite>("Character", 5);
		// Cost by zero-based character index: index 2, the third character, costs 500.
		upgrade.Totalcosttexts = new[] { 0, 0, 500, 2000, 5000 };
		// Ten wings parented to the character; a test expects the third character to show those at
		// indices 4 and 5.
		upgrade._wingobjs = Enumerable.Range(1, 10).Select(i => Add<Renderer>("Wing" + i, character).gameObject).ToArray();
		upgrade.Body1 = body.material;
		upgrade.Body2 = new Material();
		upgrade.Bagmat = new Material();
		upgrade.Helmetmat = new Material();
		upgrade.Charactertexture1 = Many<Texture>("Body", 5);
		upgrade.Chartexture2 = Many<Texture>("Suit", 5);
		upgrade.Bagtextures = Many<Texture>("Bag", 5);
		upgrade.Helmettextures = Many<Texture>("Helmet", 5);

		var store = Add<Storepage>("Storepage");
		store._Upgradepage = page;
		store._Soundmanager = sound;
		// Pack1 to Pack5 stack downwards: i = 1 gives y 200 and i = 5 gives y -200.
		store._Storecosttext = Enumerable.Range(1, 5).Select(i => Add<Text>("Pack" + i, store.gameObject, 0, 300 - 100 * i)).ToArray();

		menu._Levelsobj = levels.gameObject;
		menu._Settingsobj = settings.gameObject;
		menu._Upgradeobj = levels._Upgradeobj = page;
		upgrade._Levelobj = levels.gameObject;
		upgrade._Storeobj = store.gameObject;

		Add<AdsManager>("AdsManager");
		Add<InAppPurchaseManager>("InAppPurchaseManager");
		Add<gameConfigs>("gameConfigs");
		Add<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript");
		var plus = Add<PlusButtonsAPIExample>("PlusButtonsAPIExample");
		plus._Plusbuttons = new[] { Label("Plusbutton", plus.gameObject, "G+1", 400, -400) };
	}

	/// <summary>One typed line: "Object Method [number]" presses the button wired to that method,
	/// "down Object" and "up Object" are a finger on a 3D button, "wait seconds" runs game time.</summary>
	public static void Input(string line)
	{
		// Empty entries are dropped, so extra spaces do no harm; a line of fewer than two words,
		// such as "wait" alone, does nothing.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length < 2) return;
		if (w[0] == "wait")
		{
			// InvariantCulture makes "0.5" parse with a dot in any locale; text that is not a
			// number throws.
			Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			return;
		}
		// For down and up the object is the second word; otherwise the first word names the object
		// and the second the method.
		var target = GameObject.Find(w[0] == "down" || w[0] == "up" ? w[1] : w[0]);
		if (target == null) Console.WriteLine("No active object named " + line);
		else if (w[0] == "down") target.SendMessage("OnMouseDown");
		else if (w[0] == "up")
		{
			// A release sends OnMouseUp and then OnMouseUpAsButton, so scripts that react to
			// either one see it.
			target.SendMessage("OnMouseUp");
			target.SendMessage("OnMouseUpAsButton");
		}
		else target.SendMessage(w[1], w.Length > 2 ? w[2] : null);
	}

	/// <summary>Each active object that shows something, by its path: a Text's text, an Image's sprite,
	/// an enabled Renderer's scale and colour (and texture).</summary>
	public static void Print()
	{
		Console.WriteLine(FormattableString.Invariant($"-- {Application.loadedLevelName}, {Time.time:0.0} s"));
		foreach (var o in Host.Objects.Where(o => o.activeInHierarchy))
		{
			// Components that show nothing give null and are dropped; an object that shows nothing
			// gives an empty string and is not printed.
			var shows = string.Join(", ", o.GetComponents<Component>().Select(Shows).Where(s => s != null));
			if (shows != "") Console.WriteLine(Path(o.transform) + " " + o.transform.position + ": " + shows);
		}
	}

	/// <summary>
	/// The first matching arm wins for each component. An empty Text, an Image without a sprite, a
	/// disabled Renderer and any other component show nothing.
	/// </summary>
	static string Shows(Component c) => c switch
	{
		Text t when t.text != "" => "\"" + t.text + "\"",
		Image i when i.sprite != null => "sprite " + i.sprite,
		Renderer r when r.enabled => "scale " + r.transform.localScale + " " + r.material.color + (r.material.mainTexture != null ? " " + r.material.mainTexture : ""),
		_ => null
	};

	/// <summary>
	/// Recurses up to the root, giving e.g. Menupage/Set1/Levelsbutton.
	/// </summary>
	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}

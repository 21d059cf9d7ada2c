// The start: does Unity's part for the game's scripts. It builds the scene that they look up,
// sets the inspector values, runs frames, and takes typed commands on standard input.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Yandere;

// Load's log is printed first; then each line from standard input runs as one command until
// ReadLine gives null at the end of input.
Console.Write (Scene.Load ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.Write (Scene.Run (line));
}

public static class Scene
{
	/// <summary>
	/// Printed for an empty line or an unknown first word; PATH is a path for Find, and for enter
	/// and exit the zone is the last space-separated word.
	/// </summary>
	const string Help = "commands: click PATH, tap PATH, wait N, enter PATH ZONE, exit PATH ZONE, show PATH";

	/// <summary>
	/// Split on '|' in Load, each entry becomes an object under Content with a Button child;
	/// entries such as "Headphone (1)" hold spaces, which Run keeps because it splits a command
	/// only once.
	/// </summary>
	static readonly string outfits = "NekoMimi01|NekoMimi02|SatomiHair01|BlackBlue|Black|BlackPink|BlackWhite|PinkBlue|Pink|SkyBlue|Headphone|Headphone (1)|Headphone (2)|Headphone (3)|Headphone (4)|Headphone (5)|KohakuHair|helmet|HairBand|SakuraHair|NaokoHair|LongSkirt|zHair1|zHair2|PoliceCap|Ribbon|Ribbon (1)|Ribbon (2)|Ribbon (3)|Ribbon (4)|Ribbon (5)|Ribbon (6)|NekoMimi03|AiHair|RikoHair|HoshiHair|Scarf|LongPonny|Ponny|XmasHat|Mask|Mask2|Mask3|LongTwin|NurseCap|BigRibbon|VeryLong|KazukoHair|FayeHair|HairBand2|FoxEar|WitchCap|AkiHair|AkiLong";

	// Slots 0-5: where each stands (its Respawn marker), its type and sex. 0 is far from the
	// player (2); 3-5 sit round the card table in front of the player.
	static readonly Vector3[] spots = { new Vector3 (20, 0, 0), new Vector3 (3, 0, -3), new Vector3 (0, 0, 0), new Vector3 (-1.5f, 0, 1), new Vector3 (0, 0, 2.5f), new Vector3 (1.5f, 0, 1) };
	/// <summary>
	/// Read by index in Load's slot loop, so slot 4 gets type 50 and sex 0; both arrays must stay
	/// as long as spots.
	/// </summary>
	static readonly int[] types = { 0, 0, 0, 45, 50, 0 };
	static readonly int[] sexes = { 0, 1, 1, 1, 0, 0 };

	// Builds the scene and runs its first frame; returns what was logged.
	public static string Load ()
	{
		return Capture (() => {
			Host.Clear ();
			// Main gets two AudioSources; Load later takes the second, index 1, as sound2.
			GameObject main = Make ("/Main", typeof (Main), typeof (trump), typeof (AudioSource), typeof (AudioSource));
			Make ("/Main2", typeof (iRobi.Main2));
			// TopMenu's Button1 to Button9 match the nine entries of Main's panels, which
			// onButtonClick opens as panels[item - 1].
			for (int i = 1; i <= 9; i++) {
				Make ("/Canvas/TopMenu/Button" + i, typeof (Button));
			}
			foreach (string outfit in outfits.Split ('|')) {
				Make ("/Canvas/TopMenu/ScrollView/Content/" + outfit + "/Button", typeof (Button));
			}
			for (int i = 1; i <= 4; i++) {
				Make ("/Canvas/Game/Button" + i, typeof (Button));
			}
			Make ("/Canvas/Game/StatusText", typeof (Text));
			Make ("/Canvas/Game/Text", typeof (Text));
			// Six SetupMenu and Move buttons, one per slot 1 to maxPlayer, for Main.setButton to
			// show or hide.
			for (int i = 1; i <= 6; i++) {
				Make ("/Canvas/SetupMenu/Button" + i, typeof (Button));
				Make ("/Canvas/Move/Button" + i, typeof (Button));
			}
			foreach (string button in new[] { "Kakunin/Button1", "Kakunin/Button2", "Mission/Button1", "SmartPhone/Button1", "Kuji/Button2", "Kuji/Button3" }) {
				Make ("/Canvas/" + button, typeof (Button));
			}
			foreach (string button in new[] { "Button", "Button (1)", "Button (2)" }) {
				Make ("/Canvas/Chat/" + button, typeof (Button));
				Make ("/Canvas/Ghost/" + button, typeof (Button));
			}
			for (int i = 1; i <= 8; i++) {
				Make ("/Canvas/Kuji/Button (" + i + ")", typeof (Button));
			}
			Make ("/SCHOOL_ALL/pool/poolNavMesh", typeof (MeshRenderer));
			Make ("/WayPoint/busStop");
			Make ("/CLASSROOMS/CLASSROOM/clock01/long");
			Make ("/CLASSROOMS/CLASSROOM/clock01/short");
			// Tagged House: one without a house component, which gets no number.
			foreach (string home in new[] { "/House1", "/Shed", "/House2" }) {
				Make (home, typeof (MeshRenderer)).tag = "House";
			}
			// Make finds the existing House1 and adds a second component to it, so only House1 and
			// House2 carry a house.
			Make ("/House1", typeof (house));
			Make ("/House2", typeof (house));

			// Markers are made in slot order, and Main.StartSpawns moves the character in slot k
			// to the k-th Respawn object found, so this creation order decides who stands where.
			for (int k = 0; k < 6; k++) {
				GameObject marker = Make ("/Respawn" + k, typeof (MeshRenderer));
				marker.tag = "Respawn";
				marker.transform.position = spots [k];
				// Each character keeps the default position until it is moved; hairNo starts at k
				// + 1.
				Character c = Make ("/Chara" + k, typeof (Character), typeof (water), typeof (Animator), typeof (BoxCollider)).GetComponent<Character> ();
				c.no = k;
				c.type = types [k];
				c.sex = sexes [k];
				c.hairNo = k + 1;
			}
			// The player holds the bat; the camera is above the player, looking down.
			GameObject bat = Make ("/Chara2/Bat", typeof (weapon), typeof (Rigidbody), typeof (BoxCollider));
			bat.transform.localPosition = new Vector3 (0.3f, 0.8f, -0.3f);
			Find ("/Chara2").GetComponent<Character> ().holdItem = bat;
			GameObject camera = Make ("/Chara2/Camera", typeof (Camera));
			camera.tag = "MainCamera";
			camera.transform.localPosition = new Vector3 (0, 2.5f, 0);
			// Euler(90, 0, 0) turns forward (0, 0, 1) to (0, -1, 0), so a tap's ray goes straight
			// down through the point.
			camera.transform.localRotation = Quaternion.Euler (90, 0, 0);

			Make ("/Yama");
			Make ("/Suteba");
			Make ("/Knife", typeof (weapon), typeof (Rigidbody), typeof (BoxCollider)).transform.position = new Vector3 (5, 0, 5);
			Make ("/Mine", typeof (Mime), typeof (BoxCollider));
			Make ("/BigMine", typeof (Mime), typeof (BoxCollider));
			foreach (string zone in new[] { "cart", "inBatterBox", "inPrikura", "MensToiletArea", "WomensToiletArea", "DressingArea", "BasementArea", "poolInTrigger", "waterCollider", "swimCollider" }) {
				Make ("/" + zone, typeof (BoxCollider));
			}

			// The inspector values.
			Main m = main.GetComponent<Main> ();
			m.canvas = Find ("/Canvas");
			// Three empty slots, all null.
			m.myHome = new Transform[3];
			// Gives Main's slot lists seven entries, 0 to 6; slot 6 holds no character.
			m.maxPlayer = 6;
			m.bat0 = Make ("/bat0");
			m.snow = Make ("/Snow");
			m.skyboxMorning = new Material { name = "skyboxMorning" };
			m.sound2 = main.GetComponents<AudioSource> ()[1];
			m.sound2.Play ();
			Main.English = true;

			// The first frame sends Start, then Update, to every enabled behaviour.
			Host.Frame ();
		});
	}

	// Runs one typed command; returns what it printed and what was logged.
	public static string Run (string line)
	{
		return Capture (() => {
			// At most two parts: "enter /Chara2 /cart" gives words[0] "enter" and arg "/Chara2
			// /cart"; space is 7, so g is /Chara2 and the zone is /cart.
			string[] words = line.Trim ().Split (' ', 2);
			string arg = words.Length > 1 ? words [1] : "";
			int space = arg.LastIndexOf (' ');
			// g is looked up before the command is checked, so "wait 3" also calls Find("3").
			GameObject g = words [0] == "enter" || words [0] == "exit" ? Find (space < 0 ? arg : arg.Substring (0, space)) : Find (arg);
			if (words [0] == "wait") {
				// A non-numeric N makes int.Parse throw; Capture restores the console and the
				// exception leaves Run. A count of 0 or less runs no frame.
				for (int i = int.Parse (arg); i > 0; i--) {
					Host.Frame ();
				}
			} else if (words [0] == "" || !"click tap enter exit show".Split (' ').Contains (words [0])) {
				Console.WriteLine (Help);
			} else if (g == null) {
				Console.WriteLine ("no such object: " + arg);
			} else if (words [0] == "show") {
				Show (g);
			} else if (!g.activeInHierarchy) {
				Console.WriteLine (arg + " is not shown");
			} else if (words [0] == "click") {
				g.GetComponent<Button> ().onClick.Invoke ();
				Host.Frame ();
			} else if (words [0] == "tap") {
				Host.Click (g.transform.position);
			} else if (Find (arg.Substring (space + 1)) is GameObject zone) {
				Host.Trigger (g, zone, words [0] == "enter");
			} else {
				Console.WriteLine ("no such object: " + arg.Substring (space + 1));
			}
		});
	}

	// A path from a root object, active or not; the leading "/" may be left out.
	public static GameObject Find (string path)
	{
		// Empty entries are dropped, so "/Canvas/Game", "Canvas/Game" and "Canvas//Game" are the
		// same path; an empty path gives null.
		string[] names = path.Split ('/', StringSplitOptions.RemoveEmptyEntries);
		GameObject g = names.Length == 0 ? null : SceneManager.GetActiveScene ().GetRootGameObjects ().FirstOrDefault (r => r.name == names [0]);
		foreach (string name in names.Skip (1)) {
			// Transform.Find looks only at direct children; the first missing name makes g null
			// for the rest of the walk.
			g = g?.transform.Find (name)?.gameObject;
		}
		return g;
	}

	/// <summary>
	/// Finds or builds the object at a path, building missing parents first by recursion, and adds
	/// the given components even when the object already exists. Example: Make("/Canvas/Game/Text")
	/// with no Canvas makes Text, then Game, then Canvas as a root.
	/// </summary>
	static GameObject Make (string path, params Type[] components)
	{
		GameObject g = Find (path);
		if (g == null) {
			int slash = path.LastIndexOf ('/');
			g = new GameObject (path.Substring (slash + 1));
			// For "/Canvas" slash is 0 and for "Canvas" it is -1; both stay root objects.
			if (slash > 0) {
				g.transform.SetParent (Make (path.Substring (0, slash)).transform);
			}
		}
		foreach (Type type in components) {
			g.AddComponent (type);
		}
		return g;
	}

	static void Show (GameObject g)
	{
		Console.WriteLine (g.name + (g.activeSelf ? " on" : " off") + (g.activeInHierarchy ? "" : " (not shown)") + " at " + g.transform.position + " parent " + Format (g.transform.parent));
		foreach (Component c in g.GetComponents<Component> ().Where (c => !(c is Transform))) {
			// GetFields includes inherited public fields such as Behaviour.enabled, while
			// properties are kept only when declared by the component's own class, so AudioSource
			// shows isPlaying but not Component.name.
			Console.WriteLine ("  " + c.GetType ().Name + ":" + string.Concat (c.GetType ().GetFields ().Select (f => " " + f.Name + "=" + Format (f.GetValue (c))))
				+ string.Concat (c.GetType ().GetProperties ().Where (p => p.DeclaringType == c.GetType ()).Select (p => " " + p.Name + "=" + Format (p.GetValue (c)))));
		}
	}

	static string Format (object value)
	{
		// Checked before IEnumerable, since a string is one and would otherwise be listed char by
		// char; newlines are escaped to keep each component on one line.
		if (value is string s) {
			return "\"" + s.Replace ("\n", "\\n") + "\"";
		}
		// Also ahead of IEnumerable, since a Transform enumerates its children.
		if (value is UnityEngine.Object o) {
			return o.name;
		}
		if (value is IEnumerable list) {
			return "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]";
		}
		// null gives "null".
		return value?.ToString () ?? "null";
	}

	static string Capture (Action action)
	{
		// Debug.Log writes with Console.WriteLine, so the log is captured too; finally restores
		// the real console even when the action throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}

/*
 * Runs the scene setup for the partial class Main once, when Unity calls Start. It links the Main2
 * component and starts the StartSpawns coroutine. It hides the meshes on marker objects, records
 * each house transform and gives it a number, applies the stored look for the chcc[2] slot, caches
 * the status texts and the classroom clock hands, and sets the morning skybox. It then switches on
 * every canvas panel, binds each UI button to onButtonClick with a panel code and an item code,
 * and switches every panel except TopMenu off again. The panels must be on during the binding,
 * because GameObject.Find only returns active objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using iRobi;

namespace Yandere
{
	public partial class Main : MonoBehaviour {

		//==============================================================
		// Use this for initialization
		private void Start ()
		{
			// The lookup runs only when main2 has not been assigned, for example in the Inspector.
			// The condition uses the implicit bool of a Unity object, so a missing "/Main2" leaves
			// main2 null without an error.
			if (main2 == null && GameObject.Find ("/Main2")) {
				main2 = GameObject.Find ("/Main2").GetComponent<Main2> ();
			}

			// The coroutine runs up to its first yield right here, and anything after that yield
			// resumes in a later frame, once Start has finished.
			StartCoroutine(StartSpawns());
			
			// Respawn-tagged objects keep existing and keep their transforms. Only their
			// MeshRenderer is turned off, so they are invisible while playing.
			GameObject[] instances = GameObject.FindGameObjectsWithTag("Respawn");
			
			foreach(GameObject instance in instances){
				if(instance.GetComponent<MeshRenderer>()){
					instance.GetComponent<MeshRenderer>().enabled = false;
				}
			}
			
			// myHome is written at index i before the house check, but i only moves forward when a
			// house component is present. With tagged objects A (house), B (none) and C (house),
			// myHome[0] is A and myHome[1] is first B and then C, while A.no is 0 and C.no is 1.
			// myHome must hold at least as many slots as there are House-tagged objects, or the
			// write throws IndexOutOfRangeException.
			instances = GameObject.FindGameObjectsWithTag("House");
			int i = 0;
			
			foreach(GameObject instance in instances){
				myHome[i] = instance.transform;
				
				if(instance.GetComponent<MeshRenderer>()){
					instance.GetComponent<MeshRenderer>().enabled = false;
				}
				
				house h = instance.GetComponent<house>();
				
				if(h != null){
					h.no = i;
					
					i++;
				}
			}

			// The implicit Unity bool skips setup when slot 2 is empty or its object has been
			// destroyed. Otherwise that entry's hair, reverse flag, colours, glasses and costume
			// values go to setupHair.
			if (chcc[2]) {
				setupHair (2, chcc [2].hairNo, chcc [2].rev, chcc [2].hairColor, chcc [2].eyeColor, chcc [2].megane, chcc [2].cosNo);
			}

			// KakuninMode starts at 0 on every scene load, whatever value it held in the
			// Inspector.
			KakuninMode = 0;

			RenderSettings.skybox = skyboxMorning;
			// The pool NavMesh object stays in the scene and only its renderer is hidden. A
			// missing path or MeshRenderer throws here and stops the rest of Start.
			GameObject.Find("/SCHOOL_ALL/pool/poolNavMesh").GetComponent<MeshRenderer>().enabled = false;

			// Both Text references are cached once. Later code that writes to them depends on
			// these fixed hierarchy paths under /Canvas/Game.
			StatusText = GameObject.Find ("/Canvas/Game/StatusText").GetComponent<Text> ();

			text = GameObject.Find ("/Canvas/Game/Text").GetComponent<Text> ();
			busStop = GameObject.Find ("/WayPoint/busStop");

			// Exactly six slots are allocated for each kind of hand. Separate counters j and k
			// fill long and short hands independently. With six CLASSROOM children that each hold
			// one clock01 with a "long" and a "short" child, indices 0 to 5 fill in hierarchy
			// order. A seventh hand of either kind throws IndexOutOfRangeException, and fewer
			// leave null entries at the end.
			ClockLong2 = new GameObject[6];
			ClockShort2 = new GameObject[6];

			int j = 0;
			int k = 0;
			// Only direct children of /CLASSROOMS named exactly "CLASSROOM" are searched. Within
			// them only direct children named "clock01" count, and within those only direct
			// children named "long" or "short".
			foreach (Transform classroom in GameObject.Find("/CLASSROOMS").transform) {
				if (classroom.name == "CLASSROOM") {
					foreach (Transform clock in classroom) {
						if (clock.name == "clock01") {
							foreach (Transform hand in clock) {
								
								if (hand.name == "long") {
									ClockLong2[j++] = hand.gameObject;
								}
								if (hand.name == "short") {
									ClockShort2[k++] = hand.gameObject;
								}
							}
						}
					};
				}
			};


			// The panels are passed to SetActive with true before any button lookup. Buttons under
			// a panel left inactive would not be returned by GameObject.Find and would get no
			// listener.
			SetActive (canvas, "TopMenu", true);
			SetActive (canvas, "SetupMenu", true);
			SetActive (canvas, "Move", true);
			SetActive (canvas, "Game", true);
			SetActive (canvas, "Kakunin", true);
			SetActive (canvas, "Mission", true);
			SetActive (canvas, "SmartPhone", true);
			SetActive (canvas, "Chat", true);
			SetActive (canvas, "Ghost", true);
			SetActive (canvas, "Kuji", true);

			// setButton, setOutline and setSnow run while all panels are still switched on.
			setButton ();

			setOutline ();

			setSnow (0f);

			// TopMenu buttons use panel code 1. Numbers from 1 to 20 with no matching object are
			// skipped, so gaps in the button names are allowed.
			for (int i1 = 1; i1 <= 20; i1++) {
				if (GameObject.Find ("/Canvas/TopMenu/Button" + i1) != null) {
					Button b = GameObject.Find ("/Canvas/TopMenu/Button" + i1).GetComponent<Button> ();

					// The first argument to onButtonClick picks the panel and the second picks the
					// button. The button number is copied into a local inside the loop body because
					// a lambda that captured i1 would share one variable and see its final value on
					// every click.
					int item = i1;
					if (b != null) {
						b.onClick.AddListener (() =>
						                       { onButtonClick (1, item);}
						                       		);
					}
				}
			}

			// SetupMenu buttons use panel code 2, and the loop runs up to maxPlayer. A button
			// numbered above maxPlayer is never bound.
			for (int i1 = 1; i1 <= maxPlayer; i1++) {
				if (GameObject.Find ("/Canvas/SetupMenu/Button" + i1) != null) {
					Button b = GameObject.Find ("/Canvas/SetupMenu/Button" + i1).GetComponent<Button> ();

					int item = i1;
					if (b != null) {
						b.onClick.AddListener (() => {onButtonClick (2, item);});
					}
				}
			}

			// Game panel buttons are bound with panel code 0, and the search stops at Button10.
			for (int i1 = 1; i1 <= 10; i1++) {
				if (GameObject.Find ("/Canvas/Game/Button" + i1) != null) {
					Button b = GameObject.Find ("/Canvas/Game/Button" + i1).GetComponent<Button> ();

					int item = i1;
					if (b != null) {
						b.onClick.AddListener (() => {onButtonClick (0, item);});
					}
				}
			}

			// Kakunin buttons use panel code 3, Button1 to Button10.
			for (int i1 = 1; i1 <= 10; i1++) {
				if (GameObject.Find ("/Canvas/Kakunin/Button" + i1) != null) {
					Button b = GameObject.Find ("/Canvas/Kakunin/Button" + i1).GetComponent<Button> ();

					int item = i1;
					if (b != null) {
						b.onClick.AddListener (() => {
							onButtonClick (3, item);
						});
					}
				}
			}
			{
				// The single Mission button uses panel code 4. It has no null check, so a missing
				// object throws and the remaining bindings and the panel switch-off never run.
				Button b = GameObject.Find ("/Canvas/Mission/Button1").GetComponent<Button> ();

				b.onClick.AddListener (() => {onButtonClick (4, 1);});
			}

			// SmartPhone buttons use panel code 5, Button1 to Button10.
			for (int i1 = 1; i1 <= 10; i1++) {
				if (GameObject.Find ("/Canvas/SmartPhone/Button" + i1) != null) {
					Button b = GameObject.Find ("/Canvas/SmartPhone/Button" + i1).GetComponent<Button> ();

					int item = i1;
					if (b != null) {
						b.onClick.AddListener (() => {onButtonClick (5, item);});
					}
				}
			}

			{
				// Each item in the TopMenu scroll list uses panel code 8, and its item code is
				// fixed by the item's object name, not by its position in the list. The codes run
				// from 2 to 59, except that SkyBlue jumps to 15, so codes 11 to 14 are not bound
				// here. None of these lookups is null-checked, so renaming or removing an item
				// throws at that line.
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/NekoMimi01/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 2);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/NekoMimi02/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 3);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/SatomiHair01/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 4);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/BlackBlue/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 5);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Black/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 6);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/BlackPink/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 7);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/BlackWhite/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 8);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/PinkBlue/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 9);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Pink/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 10);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/SkyBlue/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 15);});
			}
			{
				// The Headphone variants are told apart only by Unity's " (n)" duplicate suffix.
				// Renaming them breaks these exact paths.
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Headphone/Button")
					.GetComponent<Button>();
				b.onClick.AddListener (() => { onButtonClick (8, 16); });
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Headphone (1)/Button")
					.GetComponent<Button>();
				b.onClick.AddListener (() => { onButtonClick (8, 17); });
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Headphone (2)/Button")
					.GetComponent<Button>();
				b.onClick.AddListener (() => { onButtonClick (8, 18); });
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Headphone (3)/Button")
					.GetComponent<Button>();
				b.onClick.AddListener (() => { onButtonClick (8, 19); });
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Headphone (4)/Button")
					.GetComponent<Button>();
				b.onClick.AddListener (() => { onButtonClick (8, 20); });
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Headphone (5)/Button")
					.GetComponent<Button>();
				b.onClick.AddListener (() => { onButtonClick (8, 21); });
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/KohakuHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 22);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/helmet/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 23);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/HairBand/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 24);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/SakuraHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 25);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/NaokoHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 26);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/LongSkirt/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 27);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/zHair1/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 28);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/zHair2/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 29);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/PoliceCap/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 30);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 31);});
			}
			{
				// The Ribbon copies follow the same suffix naming and take consecutive codes 32 to
				// 37 after the unsuffixed Ribbon's 31.
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon (1)/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 32);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon (2)/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 33);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon (3)/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 34);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon (4)/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 35);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon (5)/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 36);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ribbon (6)/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 37);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/NekoMimi03/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 38);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/AiHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 39);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/RikoHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 40);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/HoshiHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 41);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Scarf/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 42);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/LongPonny/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 43);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Ponny/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 44);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/XmasHat/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 45);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Mask/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 46);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Mask2/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 47);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/Mask3/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 48);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/LongTwin/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 49);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/NurseCap/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 50);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/BigRibbon/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 51);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/VeryLong/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 52);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/KazukoHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 53);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/FayeHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 54);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/HairBand2/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 55);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/FoxEar/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 56);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/WitchCap/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 57);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/AkiHair/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 58);});
			}
			{
				Button b = GameObject.Find ("/Canvas/TopMenu/ScrollView/Content/AkiLong/Button").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (8, 59);});
			}


			// The Chat buttons (panel code 10) and Ghost buttons (panel code 11) are bound only
			// when iOS is false. With iOS set, those buttons have no listener from here.
			if (!iOS) {
				{
					Button b = GameObject.Find ("/Canvas/Chat/Button").GetComponent<Button> ();
					b.onClick.AddListener (() => {onButtonClick (10, 1);});
				}
				{
					Button b = GameObject.Find ("/Canvas/Chat/Button (1)").GetComponent<Button> ();
					b.onClick.AddListener (() => {onButtonClick (10, 2);});
				}
				{
					Button b = GameObject.Find ("/Canvas/Chat/Button (2)").GetComponent<Button> ();
					b.onClick.AddListener (() => {onButtonClick (10, 3);});
				}

				{
					Button b = GameObject.Find ("/Canvas/Ghost/Button").GetComponent<Button> ();
					b.onClick.AddListener (() => {onButtonClick (11, 1);});
				}
				{
					Button b = GameObject.Find ("/Canvas/Ghost/Button (1)").GetComponent<Button> ();
					b.onClick.AddListener (() => {onButtonClick (11, 2);});
				}
				{
					Button b = GameObject.Find ("/Canvas/Ghost/Button (2)").GetComponent<Button> ();
					b.onClick.AddListener (() => {onButtonClick (11, 3);});
				}
			}

			// Move buttons use panel code 12, up to maxPlayer. The object is checked for null, but
			// its Button component is not, so an object without one throws at AddListener.
			for (int i1 = 1; i1 <= maxPlayer; i1++) {
				if (GameObject.Find ("/Canvas/Move/Button" + i1) != null) {
					Button b = GameObject.Find ("/Canvas/Move/Button" + i1).GetComponent<Button> ();

					int item = i1;

					b.onClick.AddListener (() => {onButtonClick (12, item);});
				}
			}

			{
				// The Kuji buttons use panel code 13. "Button (1)" to "Button (8)" map to items 1
				// to 8, and Button2 and Button3 map to items 9 and 10.
				Button b = GameObject.Find ("/Canvas/Kuji/Button (1)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 1);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (2)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 2);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (3)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 3);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (4)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 4);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (5)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 5);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (6)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 6);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (7)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 7);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button (8)").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 8);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button2").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 9);});
			}
			{
				Button b = GameObject.Find ("/Canvas/Kuji/Button3").GetComponent<Button> ();
				b.onClick.AddListener (() => {onButtonClick (13, 10);});
			}

			// Every panel switched on above is switched off again except TopMenu, which stays
			// visible as the starting screen. The listeners stay attached while their panels are
			// inactive.
			SetActive (canvas, "SetupMenu", false);
			SetActive (canvas, "Move", false);
			SetActive (canvas, "Mission", false);
			SetActive (canvas, "Game", false);
			SetActive (canvas, "Kakunin", false);
			SetActive (canvas, "SmartPhone", false);
			SetActive (canvas, "Chat", false);
			SetActive (canvas, "Ghost", false);
			SetActive (canvas, "Kuji", false);

			// Logged only when every step above finished without throwing, so its absence in the
			// console marks an interrupted setup.
			Debug.Log("main start finished");
		}
	}
}

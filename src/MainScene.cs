/*
 * Main's slot tables, button dispatch and per-frame status text. StartSpawns fills the static ch
 * and chcc lists by each Character's no and then moves those characters to the Respawn markers;
 * setButton, setupHair and button groups 8 and 12 index these lists, so they need StartSpawns to
 * have run. onButtonClick takes a group and an item: group 1 swaps TopMenu for a panel, group 0
 * drives the trump game, and most cases end by closing every panel and showing TopMenu again.
 * setupNo carries the chosen character from group 2 to group 8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using iRobi;

namespace Yandere
{
	public partial class Main : MonoBehaviour {

		// Characters by slot (Character.no); empty slots are null.
		public static List<GameObject> ch;
		public static List<Character> chcc;
		public static bool English;

		public Main2 main2;
		public Transform[] myHome;
		public int KakuninMode;
		public Material skyboxMorning;
		public Text StatusText, text;
		public GameObject busStop;
		public GameObject[] ClockLong2, ClockShort2;
		public GameObject canvas;
		public int maxPlayer;
		public bool iOS;
		public bool inBatterBox;
		public GameObject bat0;
		// -1: no pitcher.
		public int pitcherNo = -1;
		public bool inPrecra;
		public GameObject snow;
		public AudioSource sound2;
		// The character that the outfit buttons dress.
		public int setupNo = 2;
		bool trumpReady;

		// The panels that TopMenu's buttons open, in order.
		static readonly string[] panels = {"SetupMenu", "Move", "Game", "Kakunin", "Mission", "SmartPhone", "Chat", "Ghost", "Kuji"};

		private void Update ()
		{
			trump t = GetComponent<trump> ();
			// Texts copy trump's status only while its state is above 0.
			if (t.state > 0) {
				StatusText.text = t.status;
				text.text = t.status2;
			}
		}

		IEnumerator StartSpawns ()
		{
			// Pre-sized with nulls so slots can be set by index: maxPlayer 6 gives slots 0 to 6,
			// and a no above maxPlayer throws.
			ch = new List<GameObject> (new GameObject[maxPlayer + 1]);
			chcc = new List<Character> (new Character[maxPlayer + 1]);
			foreach (Character c in FindObjectsOfType<Character> ()) {
				ch [c.no] = c.gameObject;
				chcc [c.no] = c;
			}
			// The move waits one frame after the lists are filled.
			yield return null;

			GameObject[] spawns = GameObject.FindGameObjectsWithTag ("Respawn");
			// Bounded by both counts; a slot with no character is skipped.
			for (int k = 0; k < ch.Count && k < spawns.Length; k++) {
				if (ch [k]) {
					ch [k].transform.position = spawns [k].transform.position;
				}
			}
		}

		public void SetActive (GameObject parent, string childName, bool on)
		{
			parent.transform.Find (childName).gameObject.SetActive (on);
		}

		// A character button shows only while its slot holds a character.
		void setButton ()
		{
			for (int i = 1; i <= maxPlayer; i++) {
				// Starts at 1, so slot 0 has no button.
				SetActive (canvas.transform.Find ("SetupMenu").gameObject, "Button" + i, chcc [i] != null);
				SetActive (canvas.transform.Find ("Move").gameObject, "Button" + i, chcc [i] != null);
			}
		}

		void setOutline ()
		{
			StatusText.gameObject.AddComponent<Outline> ();
			text.gameObject.AddComponent<Outline> ();
		}

		void setSnow (float amount)
		{
			snow.SetActive (amount > 0);
		}

		public void setupHair (int no, int hairNo, int rev, int hairColor, int eyeColor, int megane, int cosNo)
		{
			Character c = chcc [no];
			c.hairNo = hairNo;
			c.rev = rev;
			c.hairColor = hairColor;
			c.megane = megane;
			c.cosNo = cosNo;
			// eyeColor goes through costumeEyeChange, which also sets the worn costume to cosNo.
			costumeEyeChange (no, cosNo, eyeColor, 0);
		}

		public void costumeEyeChange (int no, int cos, int eyeColor, int n)
		{
			chcc [no].nowCosNo = cos;
			chcc [no].eyeColor = eyeColor;
		}

		public void stopSound2 ()
		{
			sound2.Stop ();
		}

		public void onButtonClick (int group, int item)
		{
			if (group == 1) {
				SetActive (canvas, "TopMenu", false);
				// item 3 gives panels[2], "Game".
				SetActive (canvas, panels [item - 1], true);
				return;
			}
			if (group == 0) {
				trump t = GetComponent<trump> ();
				if (item == 1 && t.state == 0) {
					// initGame runs only before the first start; later starts call startGame
					// alone.
					if (!trumpReady) {
						t.initGame ();
						trumpReady = true;
					}
					t.startGame ();
				} else if (item == 2 && t.state == 3 && t.playerNo == 0) {
					t.dropCard ();
				} else if (item == 3 && t.state == 3 && t.playerNo == 0) {
					t.passCard ();
				}
				// Items 1 to 3 keep the Game panel open; item 4 goes back to TopMenu.
				if (item != 4) {
					return;
				}
			} else if (group == 2) {
				setupNo = item;
			} else if (group == 8) {
				Character c = chcc [setupNo];
				c.hairNo = item;
				// Only the hair changes; the other values are passed back unchanged.
				setupHair (setupNo, c.hairNo, c.rev, c.hairColor, c.eyeColor, c.megane, c.cosNo);
			} else if (group == 12) {
				// Character 2 is put one unit along +x from the chosen one.
				ch [2].transform.position = ch [item].transform.position + Vector3.right;
			}
			// Back to TopMenu.
			foreach (string panel in panels) {
				SetActive (canvas, panel, false);
			}
			SetActive (canvas, "TopMenu", true);
		}
	}
}

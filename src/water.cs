/*
 * Reacts to trigger volumes entered and left by a character's collider, updating flags on the
 * Character found on its root. For character no 2 it handles the batter box: when holding an item
 * named Bat, it attaches main.bat0, sets the Hitter animation and, if no pitcher is set, assigns
 * the first nearby eligible character. Other characters set off mines, and characters below type
 * 50 get area and pool flags, with a costume change on entering the pool when their type is 0.
 * OnTriggerExit undoes these flags, one per call.
 */
using UnityEngine;
namespace Yandere
{
    public class water : MonoBehaviour
    {
        GameObject root;
        Character cc;
        Main main;
        // Use this for initialization
        void Start()
        {
            // The Character is taken from the root of this object's hierarchy, so the script can
            // sit on a child collider.
            root = transform.root.gameObject;
            cc = root.GetComponent<Character>();
            // Without a /Main object, main stays null and both trigger handlers return at once.
            if (GameObject.Find("/Main") == null)
            {
                return;
            }
            main = GameObject.Find("/Main").GetComponent<Main>();
        }
        void OnTriggerEnter(Collider other)
        {
            if (main == null)
            {
                return;
            }
            if (cc == null)
            {
                return;
            }
            if (cc.no == 2)
            {
                // The batter setup runs only on entry while not already in the box, and only when
                // the held item is named Bat.
                if (main.inBatterBox == false && other.name == "inBatterBox")
                {
                    if (Main.chcc[2].holdItem)
                    {
                        if (Main.chcc[2].holdItem.name == "Bat")
                        {
                            main.inBatterBox = true;
                            main.stopSound2();
                            Main.chcc[2].anim.SetBool("Hitter", true);
                            // The bat is reparented to Main.ch[2] at its origin, turned 180
                            // degrees about y.
                            main.bat0.transform.SetParent(Main.ch[2].transform);
                            main.bat0.transform.localPosition = new Vector3(0, 0, 0);
                            main.bat0.transform.localRotation = Quaternion.Euler(0, 180, 0);
                            if (main.pitcherNo == -1)
                            {
                                // Pitcher candidates exclude index 2; missing, dead, exited or
                                // sleeping characters; ones with isNoRagDoll false; the one in
                                // isDakko; and type 50 or above. The first within 10 units in list
                                // order is chosen, not the nearest.
                                for (int k = 0; k < Main.chcc.Count; k++)
                                {
                                    if (Main.ch[k] == null || k == 2 || Main.chcc[k].isDead || Main.chcc[k].isExit || Main.chcc[k].isSleep || !Main.chcc[k].isNoRagDoll)
                                    {
                                        continue;
                                    }
                                    if (Main.chcc[2].isDakko == k)
                                    {
                                        continue;
                                    }
                                    if (Main.chcc[k].type >= 50)
                                    {
                                        continue;
                                    }
                                    float dist = Vector3.Distance(Main.ch[2].transform.position, Main.ch[k].transform.position);
                                    Debug.Log("#" + k + " dist=" + dist);
                                    if (dist < 10)
                                    {
                                        if (Main.English)
                                        {
                                            Main.chcc[2].showTalkText("Let's play");
                                            Main.chcc[k].showTalkText("Okay");
                                        }
                                        else
                                        {
                                            Main.chcc[2].showTalkText("野球しよう");
                                            Main.chcc[k].showTalkText("いいよ");
                                        }
                                        main.pitcherNo = k;
                                        Main.chcc[k].state = 51;
                                        Main.chcc[k].newGoal();
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // Mines react to every character except no 2, and the handler stops after the call.
            if (cc.no != 2)
            {
                if (other.name == "Mine" || other.name == "BigMine")
                {
                    other.GetComponent<Mime>().Explore();
                    return;
                }
            }
            // Type 50 and above get no area or pool flags.
            if (cc.type >= 50)
            {
                return;
            }
            if (other.name == "MensToiletArea")
            {
                cc.inMensToilet = true;
            }
            else if (other.name == "WomensToiletArea")
            {
                cc.inWomensToilet = true;
            }
            else if (other.name == "DressingArea")
            {
                cc.inDressingArea = true;
            }
            else if (other.name == "BasementArea")
            {
                cc.inBasement = true;
            }

            // Type 45 gets the pool flags without a costume change. Other characters get costume 3
            // if sex is 0, otherwise costume 1.
            if (cc.type == 45)
            {
                if (other.name == "poolInTrigger")
                {
                    cc.inPool = true;
                }
                if (other.name == "waterCollider")
                {
                    cc.inPool = true;
                    cc.inWater = true;
                }
                if (other.name == "swimCollider")
                {
                    cc.inPool = true;
                    cc.isSwim = true;
                    cc.inWater = true;
                }
            }

            else if (cc.sex == 0)
            {
                if (other.name == "poolInTrigger")
                {
                    // The costume changes only on the first pool entry, while inPool is still
                    // false, and only for type 0, so moving between the three pool volumes does
                    // not repeat it.
                    if (cc.inPool == false && cc.type == 0)
                    {
                        main.costumeEyeChange(cc.no, 3, cc.eyeColor, 0);
                    }
                    cc.inPool = true;
                }
                if (other.name == "waterCollider")
                {
                    if (cc.inPool == false && cc.type == 0)
                    {
                        main.costumeEyeChange(cc.no, 3, cc.eyeColor, 0);
                    }
                    cc.inPool = true;
                    cc.inWater = true;
                }
                if (other.name == "swimCollider")
                {
                    if (cc.inPool == false && cc.type == 0)
                    {
                        main.costumeEyeChange(cc.no, 3, cc.eyeColor, 0);
                    }
                    cc.inPool = true;
                    cc.isSwim = true;
                    cc.inWater = true;
                }
            }
            else
            {
                if (other.name == "poolInTrigger")
                {
                    if (cc.inPool == false && cc.type == 0)
                    {
                        main.costumeEyeChange(cc.no, 1, cc.eyeColor, 0);
                    }
                    cc.inPool = true;
                }
                if (other.name == "waterCollider")
                {
                    if (cc.inPool == false && cc.type == 0)
                    {
                        main.costumeEyeChange(cc.no, 1, cc.eyeColor, 0);
                    }
                    cc.inPool = true;
                    cc.inWater = true;
                }
                if (other.name == "swimCollider")
                {
                    if (cc.inPool == false && cc.type == 0)
                    {
                        main.costumeEyeChange(cc.no, 1, cc.eyeColor, 0);
                    }
                    cc.inPool = true;
                    cc.isSwim = true;
                    cc.inWater = true;
                }
            }
        }
        void OnTriggerExit(Collider other)
        {
            if (main == null)
            {
                return;
            }
            if (cc == null)
            {
                return;
            }
            // Exits form an else-if chain, so each call clears at most one flag, and these checks
            // do not filter by type.
            if (cc.no == 2 && main.inPrecra && other.name == "inPrikura")
            {
                main.inPrecra = false;
            }
            else if (cc.no == 2 && main.inBatterBox && other.name == "inBatterBox")
            {
                main.inBatterBox = false;
                Main.chcc[2].anim.SetBool("Hitter", false);
                main.bat0.transform.parent = null;
            }
            else if (other.name == "DressingArea")
            {
                cc.inDressingArea = false;
            }
            else if (other.name == "MensToiletArea")
            {
                cc.inMensToilet = false;
            }
            else if (other.name == "WomensToiletArea")
            {
                cc.inWomensToilet = false;
            }
            else if (other.name == "BasementArea")
            {
                cc.inBasement = false;
            }
            else if (other.name == "waterCollider")
            {
                // Leaving the water or swim volume keeps inPool; only leaving poolInTrigger clears
                // it.
                cc.inWater = false;
            }
            else if (other.name == "swimCollider")
            {
                cc.isSwim = false;
            }
            else if (other.name == "poolInTrigger")
            {
                if (cc.inPool && cc.type == 0)
                {
                    // A type 0 character leaving the pool gets back its costume cosNo.
                    main.costumeEyeChange(cc.no, cc.cosNo, cc.eyeColor, 0);
                }
                cc.inPool = false;
            }
        }
    }
}

/*
 * Plays a four-seat climbing card game. A shuffled 52-card deck is dealt into 13 slots per seat
 * around a table placed in front of Main.ch[2]. Seats then take turns playing one to four cards of
 * equal power that beat the last card on the pile, or passing. initGame must run once to create
 * the card and slot objects before startGame deals each game, and Update advances a per-frame
 * state machine through dealing, turn choice, the drop animation and restart. Seat 0 is driven by
 * mouse clicks plus the public dropCard and passCard, other seats by daifugouAI, and all of them
 * share the myCardNo slot table that Refresh keeps sorted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
    public class trump : MonoBehaviour
    {
        /// <summary>
        /// Phase of the Update state machine: 0 idle, 1 dealing, 2 picking the next seat, 3
        /// choosing cards, 4 animating a drop onto the pile, 5 restarting. It stays 0 until
        /// startGame sets it to 1.
        /// </summary>
        public int state;
        /// <summary>
        /// Seat whose turn it is, 0 to 3. Seat 0 is the mouse-driven seat, and seat s is shown
        /// through Main.chcc[s + 2].
        /// </summary>
        public int playerNo;
        /// <summary>
        /// Latest message. log moves the previous one into status2, but the paths that assign
        /// status directly leave status2 unchanged.
        /// </summary>
        public string status = "";
        public string status2 = "";

        /// <summary>
        /// Used two ways. While dealing it is the slot offset (0 to 12) inside each seat; from
        /// state 3 on it is the absolute myCard index of the first card being dropped.
        /// </summary>
        private int no;
        /// <summary>
        /// Countdown in seconds before a computer seat acts in state 3.
        /// </summary>
        private float timer;
        /// <summary>
        /// Multiplies the Slerp rates and divides the computer thinking time, so raising it speeds
        /// up both.
        /// </summary>
        private float speed = 2.5f;
        /// <summary>
        /// Small per-card offset: the vertical step in the deck stack, the lift of each card's deal
        /// target, and a depth step between neighbouring slots so cards do not overlap exactly.
        /// </summary>
        private float cardAtumi = 0.01f;

        private int deliverMax = 13;
        /// <summary>
        /// Distance from the deck centre to each seat's row of slots.
        /// </summary>
        private float plyaerDistance = 0.9f;
        /// <summary>
        /// cardSpacing spaces seat 0's slots; cardSpacing2 spaces the other seats' slots and the
        /// cards laid on the pile.
        /// </summary>
        private float cardSpacing = 0.1f;
        private float cardSpacing2 = 0.07f;
        private int playerMax = 4;

        private float thinkingTime = 2;

        Texture2D[] texture_card;
        float myCardHeight;

        /// <summary>
        /// Indexed by card number 0 to 51, so card[n] is the object for card n wherever it lies.
        /// </summary>
        GameObject[] card;
        GameObject[] janpai;
        GameObject suteba, yama;
        /// <summary>
        /// 52 slot markers; seat s owns indices s * 13 to s * 13 + 12, and cards are placed on
        /// these markers.
        /// </summary>
        GameObject[] myCard;
        /// <summary>
        /// cardNo is the shuffled deck order. myCardNo maps each slot to a card number, or 99 when
        /// empty. myCardSelectedNo flags selected seat-0 slots with 1. dropCardNo lists cards
        /// played onto the pile in order.
        /// </summary>
        int[] cardNo, myCardNo, myCardSelectedNo,dropCardNo;
        string[] dropCardName, playerName;
        /// <summary>
        /// Per-seat pass flag, cleared at game start and after a seat leads following a round of
        /// passes.
        /// </summary>
        bool[] isPass;

        /// <summary>
        /// Index into cardNo of the next card to deal. It counts down from 51, and reaching -1 ends
        /// the deal.
        /// </summary>
        int yamaTop;
        /// <summary>
        /// Count of entries in dropCardNo. It is reset only by startGame, so dropCardNo[sutebaTop -
        /// 1] is the most recent card played.
        /// </summary>
        int sutebaTop;
        /// <summary>
        /// Size of the group now on the pile; a following play must use exactly this many cards.
        /// </summary>
        int dropCount;
        /// <summary>
        /// Seats that have emptied their hand; reaching playerMax - 1 ends the game.
        /// </summary>
        int finCount;

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Builds the scene objects once: 52 card objects parked at y = 1000, and 52 slot markers
        /// parented to the deck object so they move with it. startGame uses these arrays, so this
        /// runs first.
        /// </summary>
        public void initGame()
        {
            cardNo = new int[52];
            card = new GameObject[53];

            GameObject cardPrefab = (GameObject)Resources.Load("trump2/Card");
            GameObject cardPosPrefab = (GameObject)Resources.Load("trump2/CardPos");
            GameObject main = GameObject.Find("/Main");

            // create cards.
            for (int i = 0; i <= 8; i++)
            {
                Vector3 pos = new Vector3(0, 1000, 0);
                card[i] = Instantiate(cardPrefab, pos, Quaternion.Euler(0, 0, 180), main.transform);
                // Card i gets texture trumpCards2_(i + 1), so card number and texture index differ
                // by one.
                card[i].transform.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture2D>("trump2/trumpCards2_" + (i + 1));
                card[i].name = "card " + i;
            }
            for (int i = 9; i <= 51; i++)
            {
                Vector3 pos = new Vector3(0, 1000, 0);
                card[i] = Instantiate(cardPrefab, pos, Quaternion.Euler(0, 0, 180), main.transform);
                card[i].transform.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture2D>("trump2/trumpCards2_" + (i + 1));
                card[i].name = "card " + i;
            }
            //create yama and suteba.
            yama = GameObject.Find("/Yama");
            suteba = GameObject.Find("/Suteba");
            // The deck sits 1 unit in front of Main.ch[2] and 0.85 up, with its rotation, so the
            // whole table follows that object.
            yama.transform.position = Main.ch[2].transform.position + Main.ch[2].transform.forward * 1f + Vector3.up * 0.85f;
            yama.transform.rotation = Main.ch[2].transform.rotation;

            dropCardNo = new int[53];
            dropCardName = new string[53];
            myCard = new GameObject[53];
            myCardNo = new int[53];
            myCardSelectedNo = new int[52];
            isPass = new bool[playerMax];

            // Seat 0 row: slots run along x from -0.6 to +0.6 (cardSpacing 0.1) at z = -0.9, each
            // stepped 0.01 in z. Seats 1 to 3 repeat this on the other three sides with
            // cardSpacing2.
            for (int i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3((i - 6) * cardSpacing, myCardHeight, -plyaerDistance + i * cardAtumi);
                // Position and rotation here are world values, the offset plus the deck position.
                // startGame later sets the same offsets as local values, which also accounts for
                // the deck's rotation.
                myCard[i] = Instantiate(cardPosPrefab, pos + yama.transform.position, Quaternion.Euler(-80, 0, 0), yama.transform);
                myCard[i].name = "myCard " + i;

            }
            for (int i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3(-plyaerDistance + i * cardAtumi, myCardHeight, -(i - 6) * cardSpacing2);
                myCard[i + 13] = Instantiate(cardPosPrefab,pos + yama.transform.position, Quaternion.Euler(-90, 80, 5), yama.transform);
                myCard[i + 13].name = "myCard " + (i + 13);

            }
            for (int i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3(-(i - 6) * cardSpacing2, myCardHeight, plyaerDistance - i * cardAtumi);
                myCard[i + 26] = Instantiate(cardPosPrefab,pos + yama.transform.position, Quaternion.Euler(-90, 170, 0), yama.transform);
                // Markers 26 to 38 get names numbered from 39 and markers 39 to 51 from 26.
                // selectCard only matches the names of markers 0 to 12.
                myCard[i + 26].name = "myCard " + (i + 39);
            }
            for (int i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3(plyaerDistance + i * cardAtumi, myCardHeight, (i - 6) * cardSpacing2);
                myCard[i + 39] = Instantiate(cardPosPrefab, pos + yama.transform.position, Quaternion.Euler(-90, -80, -5), yama.transform);
                myCard[i + 39].name = "myCard " + (i + 26);
            }
        }

        // init for next game.
        public void startGame()
        {
            //init card positons.
            int i;
            // Re-anchors the deck, and the pile 0.5 in front instead of 1, to Main.ch[2]'s current
            // pose, so each new game is placed wherever that object is now.
            yama.transform.position = Main.ch[2].transform.position + Main.ch[2].transform.forward * 1f + Vector3.up * 0.85f;
            yama.transform.rotation = Main.ch[2].transform.rotation;
            suteba.transform.position = Main.ch[2].transform.position + Main.ch[2].transform.forward * 0.5f + Vector3.up * 0.85f;
            suteba.transform.rotation = Main.ch[2].transform.rotation;

            // Slot markers are reset in local space, which also undoes the 0.1 lift selectCard
            // applies to selected seat-0 markers.
            for (i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3((i - 6) * cardSpacing, myCardHeight, -plyaerDistance + i * cardAtumi);
                myCard[i].transform.localPosition = pos;
                myCard[i].transform.localRotation = Quaternion.Euler(-80, 0, 0);

            }
            for (i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3(-plyaerDistance + i * cardAtumi, myCardHeight, -(i - 6) * cardSpacing2);
                myCard[i + 13].transform.localPosition = pos;
                myCard[i + 13].transform.localRotation = Quaternion.Euler(-90, 80, 5);
            }
            for (i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3(-(i - 6) * cardSpacing2, myCardHeight, plyaerDistance - i * cardAtumi);
                myCard[i + 26].transform.localPosition = pos;
                myCard[i + 26].transform.localRotation = Quaternion.Euler(-90, 170, 0);
            }
            for (i = 0; i <= 12; i++)
            {
                Vector3 pos = new Vector3(plyaerDistance + i * cardAtumi, myCardHeight, (i - 6) * cardSpacing2);
                myCard[i + 39].transform.localPosition = pos;
                myCard[i + 39].transform.localRotation = Quaternion.Euler(-90, -80, -5);
            }

            // pass check init 
            for (i = 0; i < playerMax; i++)
            {
                isPass[i] = false;
            }
            // no init.
            for (i = 0; i <= 51; i++)
            {
                // Each game starts with the deck in order, every slot 0 to 51 empty (99) and
                // nothing selected.
                cardNo[i] = i;
                myCardNo[i] = 99;
                myCardSelectedNo[i] = 0;
            }
            // shuffle card no array.
            for (i = 0; i <= 1000; i++)
            {
                // 1001 swaps of two random positions; a swap may pick the same index twice and
                // leave that round unchanged.
                int rand1 = Random.Range(0, 52);
                int rand2 = Random.Range(0, 52);
                int keep = cardNo[rand1];
                cardNo[rand1] = cardNo[rand2];
                cardNo[rand2] = keep;
            }
            // init. card position.
            for (i = 0; i <= 51; i++)
            {
                // The card at deck position i is stacked i * 0.01 above the deck, so cardNo[51],
                // dealt first, is on top.
                Vector3 pos = yama.transform.position + Vector3.up * i * cardAtumi;
                card[cardNo[i]].transform.position = pos;
                card[cardNo[i]].transform.rotation = yama.transform.rotation;
                card[cardNo[i]].transform.Rotate(0, 0, 180);
            }
            // Dealing begins at the top of the deck with seat 0, slot offset 0.
            yamaTop = 51;
            no = 0;
            playerNo = 0;
            state = 1;
            sutebaTop = 0;
            dropCount = 0;
            finCount = 0;
        }

        // Update is called once per frame
        void Update()
        {
            // State 0 freezes the game until startGame runs.
            if (state < 1)
            {
                return;
            }
            else if (state == 1)
            {// deliver card
                if (yamaTop < 0)
                {
                    // All 52 cards are dealt, so a random seat leads the first trick.
                    playerNo = Random.Range(0, playerMax);
                    state = 2;
                    return;
                }
                else if (playerNo >= playerMax)
                {
                    // One card has gone to each seat, so the deal moves to the next slot offset,
                    // using one frame for the wrap.
                    playerNo = 0;
                    no++;
                    return;
                }
                // give rotation.
                card[cardNo[yamaTop]].transform.rotation = Quaternion.Slerp(card[cardNo[yamaTop]].transform.rotation, myCard[playerNo * 13 + no].transform.rotation, Time.deltaTime * speed * 2);

                // give position.
                card[cardNo[yamaTop]].transform.position = Vector3.Slerp(card[cardNo[yamaTop]].transform.position, myCard[playerNo * 13 + no].transform.position + Vector3.up * no * cardAtumi, Time.deltaTime * speed * 4);

                // check the end.
                float dist = Vector3.Distance(card[cardNo[yamaTop]].transform.position, myCard[playerNo * 13 + no].transform.position + Vector3.up * no * cardAtumi);
                // Slerp with t = deltaTime * speed * 4 closes a share of the gap each frame (about
                // 0.17 at 60 fps), so the card only approaches the target. Once within 0.1 it is
                // snapped exactly.
                if (dist < 0.1f)
                {
                    card[cardNo[yamaTop]].transform.rotation = myCard[playerNo * 13 + no].transform.rotation;
                    card[cardNo[yamaTop]].transform.position = myCard[playerNo * 13 + no].transform.position + Vector3.up * no * cardAtumi;

                    // Slot index is seat * 13 + offset; for example, seat 2 on round 5 fills
                    // myCardNo[31].
                    myCardNo[playerNo * 13 + no] = cardNo[yamaTop];

                    playerNo++;
                    yamaTop--;
                    // Refresh sorts each seat and snaps dealt cards onto their markers, dropping
                    // the height lift used as the animation target. Undealt slots stay 99 and sort
                    // last, so the next offset still lands on an empty slot.
                    Refresh();
                    // playerNo has already advanced, so the message names the next seat, e.g. "#1"
                    // after seat 0 gets its card.
                    log("#" + playerNo + " delivering");
                }
            }
            else if (state == 2)
            {// round check.
                if (playerNo >= playerMax)
                {
                    // The seat wraps after 3 because every turn path ends with playerNo++.
                    playerNo = 0;
                }
                // end check.
                if (zanCard(playerNo) == 0)
                {
                    // Seats with no cards left, and seats that passed this trick, are skipped one
                    // per frame.
                    playerNo++;
                    return;
                }
                // skip pass.
                if (isPass[playerNo])
                {
                    playerNo++;
                    return;
                }
                // end
                if (finCount >= playerMax - 1)
                {
                    // With three of four seats out the game is over. This check is reached only
                    // after a seat that still has cards and has not passed comes up.
                    state = 5;
                    return;
                }
                // start state.
                state = 3;
                // Thinking time is 4 * [1.5, 5) / speed, so 2.4 to 8 seconds at speed 2.5; a roll
                // of 3 gives 4.8 s. It is also set for seat 0 but only counted down for the other
                // seats.
                timer = 4 * Random.Range(1.5f, 5) / speed;
                if (playerNo == 0)
                {
                    log("your turn");
                }
                else
                {
                    log("#" + playerNo + " thinking");
                    Main.chcc[playerNo + 2].showTalkText("thinking");
                }
                // All four table characters, indices 2 to 5, turn toward the seat now acting.
                Main.chcc[2].LookAtTarget2(playerNo + 2);
                Main.chcc[3].LookAtTarget2(playerNo + 2);
                Main.chcc[4].LookAtTarget2(playerNo + 2);
                Main.chcc[5].LookAtTarget2(playerNo + 2);
            }
            else if (state == 3)
            {// choose card.
                if (playerNo == 0)
                {// Player
                    // Seat 0 stays in state 3 until dropCard or passCard changes the state;
                    // selectCard only handles selection.
                    selectCard();
                }
                else
                {// AI
                    if (timer > 0)
                    {// wait.
                        timer -= Time.deltaTime;
                    }
                    else
                    {
                        int passCount = 0;
                        for (int i = 0; i < playerMax; i++)
                        {
                            if (isPass[i])
                            {
                                passCount++;
                            }
                        }
                        // The seat leads a fresh trick if the pile is empty or every other active
                        // seat has passed. With finCount 0 that takes 3 passes; with finCount 1 it
                        // takes 2.
                        if (sutebaTop == 0 || passCount >= playerMax - finCount - 1)
                        {
                            // On a lead the AI tries groups of 4, then 3, 2 and 1, and plays the
                            // first size daifugouAI accepts; that call also sets dropCount.
                            for (int i = 4; i >= 1; i--)
                            {// daifugou
                                no = daifugouAI(i);
                                if (no != -1)
                                {
                                    break;
                                }
                            }
                            // clear suteba.
                            for (int i = 0; i < sutebaTop; i++)
                            {
                                // The old pile is moved out of view at y = 100 before the new
                                // group lands.
                                card[dropCardNo[i]].transform.position = new Vector3(0, 100, 0);
                            }
                            state = 4;
                        }
                        else
                        {
                            // When following, the group size must equal the pile's dropCount.
                            no = daifugouAI(dropCount);
                            if (no == -1)
                            {// Can't drop
                                status = "#" + playerNo + " pass";
                                Main.chcc[playerNo + 2].showTalkText("pass");
                                // A pass keeps this seat out of the trick until the flags are
                                // cleared.
                                isPass[playerNo] = true;
                                playerNo++;
                                state = 2;
                            }
                            else
                            {
                                state = 4;
                            }
                        }
                    }
                }
            }
            else if (state == 4)
            {// mypose to suteba position.

                for (int i = 0; i < dropCount; i++)
                {
                    // Each dropped card eases toward the pile, spread along x by cardSpacing2. The
                    // group is in consecutive slots from no, which the sorted hand and the
                    // same-power checks ensure.
                    card[myCardNo[no + i]].transform.position = Vector3.Slerp(card[myCardNo[no + i]].transform.position, suteba.transform.position + Vector3.right * i * cardSpacing2, Time.deltaTime * speed * 1);
                    card[myCardNo[no + i]].transform.rotation = Quaternion.Slerp(card[myCardNo[no + i]].transform.rotation, suteba.transform.rotation, Time.deltaTime * speed * 1);
                }
                // end.
                float dist = Vector3.Distance(card[myCardNo[no]].transform.position, suteba.transform.position);
                // Arrival is judged by the first card only. The cards are then snapped with 1.5
                // times the spacing, e.g. at 0, 0.105 and 0.21 for a triple.
                if (dist < 0.1f)
                {
                    // Hides the previous pile before the new cards are recorded, so only the
                    // latest group stays visible.
                    sutebaClear();
                    for (int i = 0; i < dropCount; i++)
                    {
                        card[myCardNo[no + i]].transform.rotation = suteba.transform.rotation;
                        card[myCardNo[no + i]].transform.position = suteba.transform.position + Vector3.right * i * cardSpacing2 * 1.5f;

                        dropCardNo[sutebaTop] = myCardNo[no + i];
                        dropCardName[sutebaTop] = CardName(myCardNo[no + i]);
                        // The slot is emptied, and Refresh then re-sorts so the hand closes the
                        // gap.
                        myCardNo[no + i] = 99;
                        sutebaTop++;
                    }
                    Refresh();
                    int passCount = 0;
                    for (int i = 0; i < playerMax; i++)
                    {
                        if (isPass[i])
                        {
                            passCount++;
                        }
                    }
                    // If the pass count still meets the lead condition, this drop was a fresh lead
                    // after everyone else passed, so all flags are cleared and the others may
                    // answer it.
                    if (passCount >= playerMax - finCount - 1)
                    {
                        for (int i = 0; i < playerMax; i++)
                        {
                            isPass[i] = false;
                        }
                    }
                    playerNo++;
                    state = 2;
                }// end mypose to suteba position.
            }
            else if (state == 5)
            {
                // A finished game restarts at once: startGame reshuffles, redeals and sets state
                // back to 1.
                state = 0;
                startGame();
            }
        }
        void log(string text)
        {
            // Keeps one previous message in status2.
            status2 = status;
            status = text;
        }
        void sutebaClear()
        {
            for (int i = 0; i < sutebaTop; i++)
            {
                // Moves every card played so far, not just the top group, to y = 100; earlier
                // groups are simply moved again.
                card[dropCardNo[i]].transform.position = new Vector3(0, 100, 0);
            }
        }
        void selectCard()
        {
            // Only seat 0 selects by mouse.
            if (playerNo != 0)
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                // A click is matched by the name of the hit collider's object against seat 0's
                // markers. Only markers 0 to 12 that hold a card respond.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject clicked = hit.collider.gameObject;
                    Debug.Log("click=" + clicked.name);
                    for (int i = 0; i <= 12; i++)
                    {
                        if (myCard[i].name == clicked.name && myCardNo[i] != 99)
                        {
                            //same check.
                            int diff = 0;
                            // A card whose power differs from any already selected card is
                            // ignored, so every selection holds one power.
                            for (int j = 0; j <= 12; j++)
                            {
                                if (myCardSelectedNo[j] == 1)
                                {
                                    if (CardPower(myCardNo[j]) != CardPower(myCardNo[i]))
                                    {
                                        diff = 1;
                                        break;
                                    }
                                }
                            }
                            if (diff == 1)
                            {
                                continue;
                            }
                            // first drop card.
                            int passCount = 0;
                            for (int k = 0; k < playerMax; k++)
                            {
                                if (isPass[k])
                                {
                                    passCount++;
                                }
                            }
                            // On a lead, any number of same-power cards may be toggled one at a
                            // time, and the old pile is hidden as soon as one is.
                            if (sutebaTop == 0 || passCount >= playerMax - finCount - 1)
                            {
                                sutebaClear();
                                //select1.
                                myCardSelectedNo[i] = 1 - myCardSelectedNo[i];
                                if (myCardSelectedNo[i] == 1)
                                {
                                    // Selected cards and their markers are lifted 0.1; toggling
                                    // again lowers them.
                                    card[myCardNo[i]].transform.position += Vector3.up * 0.1f;
                                    myCard[i].transform.position += Vector3.up * 0.1f;
                                }
                                else
                                {
                                    card[myCardNo[i]].transform.position -= Vector3.up * 0.1f;
                                    myCard[i].transform.position -= Vector3.up * 0.1f;
                                }

                            }
                            else if (CardPower(myCardNo[i]) > CardPower(dropCardNo[sutebaTop - 1]))
                            {// small to power drop check.
                                // Following needs a stronger power and dropCount equal cards
                                // starting at the clicked slot. For example, against a pair of
                                // power 6, clicking slot 3 of a hand with power 8 in slots 3 and 4
                                // toggles both, while a lone 8 is refused.
                                diff = 0;
                                for (int j = i; j < i + dropCount; j++)
                                {
                                    if (j > 12 || CardPower(myCardNo[j]) != CardPower(myCardNo[i]))
                                    {
                                        diff = 1;
                                        break;
                                    }
                                }
                                if (diff == 1)
                                {
                                    continue;
                                }
                                //select2.
                                for (int j = i; j < i + dropCount; j++)
                                {
                                    // The group is toggled together, so clicking the same card
                                    // again toggles the same slots back.
                                    myCardSelectedNo[j] = 1 - myCardSelectedNo[j];
                                    if (myCardSelectedNo[j] == 1)
                                    {
                                        card[myCardNo[j]].transform.position += Vector3.up * 0.1f;
                                        myCard[j].transform.position += Vector3.up * 0.1f;
                                    }
                                    else
                                    {
                                        card[myCardNo[j]].transform.position -= Vector3.up * 0.1f;
                                        myCard[j].transform.position -= Vector3.up * 0.1f;

                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Plays seat 0's selection. It starts at the lowest selected slot, counts selected
        /// same-power cards in that slot and the next three, clears their selection and lowers
        /// their markers, then hands the group to state 4. It does nothing when nothing is
        /// selected.
        /// </summary>
        public void dropCard()
        {
            for (int i = 0; i <= 12; i++)
            {
                if (myCardSelectedNo[i] == 1)
                {
                    //count num.
                    dropCount = 0;
                    for (int j = i; j < i + 4; j++)
                    {
                        if (myCardSelectedNo[j] == 1)
                        {
                            if (CardPower(myCardNo[j]) == CardPower(myCardNo[i]))
                            {
                                dropCount++;
                                // Only the marker is lowered here; the card itself moves to the
                                // pile in state 4.
                                myCard[j].transform.position -= Vector3.up * 0.1f;
                                myCardSelectedNo[j] = 0;
                            }
                        }
                    }
                    // If the group empties the hand, the seat counts as finished.
                    if (zanCard(playerNo) == dropCount)
                    {
                        finCount++;
                    }
                    //start state.
                    no = i;
                    state = 4;
                    string word = CardName(myCardNo[i]);
                    for (int j = 1; j < dropCount; j++)
                    {
                        word += "+" + CardName(myCardNo[i + j]);
                    }
                    status = "#" + playerNo + " " + word;
                    return;
                }
            }
        }
        /// <summary>
        /// Passes for the current seat, except on a lead, where the call does nothing so a trick
        /// cannot open with a pass.
        /// </summary>
        public void passCard()
        {
            int passCount = 0;
            for (int i = 0; i < playerMax; i++)
            {
                if (isPass[i])
                {
                    passCount++;
                }
            }
            // first drop prohibition.
            if (sutebaTop == 0 || passCount >= playerMax - finCount - 1)
            {

            }
            else
            {
                // State 2 moves on to the next seat, which then skips this one until the flags are
                // cleared.
                state = 2;
                isPass[playerNo] = true;
                status = "#" + playerNo + " pass";
                playerNo++;
            }
        }
        /// <summary>
        /// This is a bubble sort over start..end by power, with empty slots (99) sorting
        /// last because 99 / 4 = 24. For example, Refresh calls Sort(13, 25) for seat 1.
        /// </summary>
        void Sort(int start, int end)
        {
            for (int i = start; i <= end; i++)
            {
                for (int j = start; j < end; j++)
                {
                    // Strict > leaves cards of equal power in their existing order.
                    if (CardPower(myCardNo[j]) > CardPower(myCardNo[j + 1]))
                    {
                        int keep = myCardNo[j + 1];
                        myCardNo[j + 1] = myCardNo[j];
                        myCardNo[j] = keep;
                    }
                }
            }
        }
        /// <summary>
        /// Counts non-empty slots among the seat's 13; for example, seat 1 checks myCardNo[13] to
        /// [25].
        /// </summary>
        int zanCard(int player)
        {
            int zan = 0;
            for (int i = player * 13; i <= player * 13 + 12; i++)
            {
                if (i < myCardNo.Length && myCardNo[i] != 99)
                {
                    zan++;
                }
            }
            return zan;
        }
        /// <summary>
        /// Rank index is no / 4, shown by CardName as index + 1. Indexes 0 and 1 are lifted to 13
        /// and 14, so from weakest the order is 3 to 13, then 1, then 2: card 5 (a 2) has power 14,
        /// card 50 has power 12.
        /// </summary>
        int CardPower(int no)
        {
            int n = no / 4;
            if (n <= 1)
            {
                n = n + 13;
            }
            return n;
        }
        /// <summary>
        /// Sorts every seat by power, then snaps each dealt card onto its slot marker, so cards
        /// follow the slot table after any change to it.
        /// </summary>
        void Refresh()
        {
            // sort and instant to my position.
            for (int i = 0; i < playerMax; i++)
            {
                Sort(13 * i, 13 * i + 12);
            }
            for (int i = 0; i <= 51; i++)
            {

                if (myCardNo[i] != 99)
                {
                    // A lifted seat-0 marker carries its card along, because the card is placed on
                    // the marker's current position.
                    card[myCardNo[i]].transform.position = myCard[i].transform.position;
                    card[myCardNo[i]].transform.rotation = myCard[i].transform.rotation;
                }
            }
        }

        /// <summary>
        /// The suit comes from no % 4 and the number from no / 4 + 1. For example, 13 gives typ 1
        /// and num 3, so "Diamond4"; 99 gives "Empty", or the Japanese labels when Main.English is
        /// false.
        /// </summary>
        string CardName(int no)
        {
            string name = "";
            int typ = no % 4;
            int num = no / 4;

            if (Main.English)
            {
                if (no == 99)
                {
                    return "Empty";
                }
                else if (typ == 0)
                {
                    name = "Spade";
                }

                else if (typ == 1)
                {
                    name = "Diamond";

                }
                else if (typ == 2)
                {
                    name = "Clover";

                }
                else if (typ == 3)
                {
                    name = "Heart";

                }

            }
            else
            {
                if (no == 99)
                {
                    return "空札";
                }
                else if (typ == 0)
                {
                    name = "スペード";
                }

                else if (typ == 1)
                {
                    name = "ダイヤ";

                }
                else if (typ == 2)
                {
                    name = "クローバー";

                }
                else if (typ == 3)
                {
                    name = "ハート";

                }
            }
            return name + (num + 1);
        }
        /// <summary>
        /// Picks the computer seat's play of exactly k equal cards and returns the absolute slot of
        /// the first, or -1. It walks the sorted hand from the weakest card, so the first group
        /// that passes the filters and beats the pile (or any group on a lead) is played. On
        /// success it hides the pile, sets dropCount and status, shows the speech text and counts a
        /// finish.
        /// </summary>
        int daifugouAI(int k)
        {
            string word;
            if (zanCard(playerNo) < k)
            {
                return -1;
            }
            // end1 becomes 1 when any seat holds a single card, which turns off the hold-back
            // rules below.
            int end1 = 0;
            for (int j = 0; j < playerMax; j++)
            {
                if (zanCard(j) == 1)
                {
                    end1 = 1;
                    break;
                }
            }
            for (int i = playerNo * 13; i <= playerNo * 13 + 12; i++)
            {
                // Empties sort last, so the first 99 ends the hand.
                if (i >= myCardNo.Length || myCardNo[i] == 99)
                {
                    break;
                }
                // Power-14 cards are kept while holding 10 or more cards. At 8 or 9 cards, each is
                // skipped on an independent 50% roll.
                if (CardPower(myCardNo[i]) >= 14 && zanCard(playerNo) >= 10)
                {
                    continue;
                }
                if (CardPower(myCardNo[i]) >= 14 && zanCard(playerNo) >= 8 && Random.Range(0, 1000) < 500)
                {
                    continue;
                }
                if (end1 == 0)
                {
                    // Unless someone holds one card, groups never use power 13 or 14. Groups of
                    // power 10 or more wait until the hand is small: at most 5 cards for fours, 4
                    // for threes, 3 for pairs.
                    if (k >= 2 && CardPower(myCardNo[i]) >= 13)
                    {
                        continue;
                    }
                    if (k == 4 && CardPower(myCardNo[i]) >= 10 && zanCard(playerNo) >= 6)
                    {
                        continue;
                    }
                    if (k == 3 && CardPower(myCardNo[i]) >= 10 && zanCard(playerNo) >= 5)
                    {
                        continue;
                    }
                    if (k == 2 && CardPower(myCardNo[i]) >= 10 && zanCard(playerNo) >= 4)
                    {
                        continue;
                    }
                }
                int diff = 0;

                for (int j = 0; j < k; j++)
                {// same check.
                    // The k slots from i must stay inside this seat and share one power.
                    if (i + j > playerNo * 13 + 12 || CardPower(myCardNo[i]) != CardPower(myCardNo[i + j]))
                    {
                        diff = 1;
                        break;
                    }
                }
                // A single of power 5 to 9 with a same-power neighbour is not broken up: i skips
                // the pair. With 7s in slots 3, 4 and 5, the pair 3-4 is skipped, and at slot 5
                // the next card differs, so that 7 can be played.
                if (end1 == 0 && diff == 0 && i <= playerNo * 13 + 11 && k == 1 && CardPower(myCardNo[i]) >= 5 && CardPower(myCardNo[i]) <= 9 && CardPower(myCardNo[i]) == CardPower(myCardNo[i + 1]))
                {
                    i++;
                    continue;
                }
                int passCount = 0;
                for (int j = 0; j < playerMax; j++)
                {
                    if (isPass[j])
                    {
                        passCount++;
                    }
                }
                if (diff == 0)
                {// first drop or pass or small card.
                    // Playable when leading or when stronger than the last card played; a power-9
                    // single beats a top of power 8 but not one of power 9.
                    if (sutebaTop == 0 || passCount >= playerMax - finCount - 1 || CardPower(myCardNo[i]) > CardPower(dropCardNo[sutebaTop - 1]))
                    {
                        sutebaClear();
                        dropCount = k;
                        word = CardName(myCardNo[i]);
                        for (int j = 1; j < dropCount; j++)
                        {
                            word += "+" + CardName(myCardNo[i + j]);
                        }
                        status = "#" + playerNo + " drop " + word;
                        Main.chcc[playerNo + 2].showTalkText("drop\n" + word);
                        if (zanCard(playerNo) <= dropCount)
                        {// end check.
                            // The seat is counted as finished now, before its cards reach the
                            // pile.
                            finCount++;
                        }
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}

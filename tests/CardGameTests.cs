/*
 * Plays Daifugo on the trump component of /Main by sending clicks, taps and frame waits through
 * Scene.Run, and checks its private fields, which are read and written by reflection. Deal loads
 * the scene, opens the Game panel and starts a deal. Play then drives frames with a fixed player
 * strategy until a condition holds. Table overwrites hands and pile in place for cases the random
 * deal rarely gives. Every helper looks /Main up again, so each must run after Scene.Load, and all
 * of them share the one loaded scene.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

namespace Tests
{
    // Daifugo through the Game panel, the 3D view's clicks and the game's own frames. The deal is
    // random, so each test plays on until the case it checks comes up.
    public class CardGameTests
    {
        static trump game => Scene.Find("/Main").GetComponent<trump>();
        /// <summary>
        /// Seat 0 is the player, and state 3 is the stage in which the seat in playerNo is to move.
        /// </summary>
        static bool PlayersTurn => game.state == 3 && game.playerNo == 0;
        /// <summary>
        /// The seat to move leads when the pile is empty or when 3 - finCount seats have passed, so
        /// with one seat finished two passes already make it a lead.
        /// </summary>
        static bool Leads => Field<int>("sutebaTop") == 0 || Field<bool[]>("isPass").Count(p => p) >= 3 - Field<int>("finCount");
        /// <summary>
        /// Last card on the pile; this only has meaning while sutebaTop is above 0.
        /// </summary>
        static int Top => Field<int[]>("dropCardNo")[Field<int>("sutebaTop") - 1];

        static T Field<T>(string name)
        {
            // GetField gives null for a misspelt name, so a wrong name fails with
            // NullReferenceException and a wrong T fails with InvalidCastException.
            return (T)typeof(trump).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        static void Set(string name, object value)
        {
            typeof(trump).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, value);
        }

        // Deals the given hands and puts the last drop on the pile, then gives the turn to a seat.
        static void Table(int seat, int[] pile, params int[][] hands)
        {
            // myCardNo holds 13 slots per seat, with seat i / 13 owning slot i. Slots past a
            // hand's length get 99, the empty marker that Hand skips. With hands[1] = {5, 6, 7},
            // slots 13 to 15 get those cards and slots 16 to 25 get 99. Exactly four hands must be
            // passed.
            int[] slots = Field<int[]>("myCardNo");
            for (int i = 0; i < 52; i++)
            {
                slots[i] = i % 13 < hands[i / 13].Length ? hands[i / 13][i % 13] : 99;
            }
            // Both counters take the pile length, so the whole pile counts as the last drop to
            // beat. Clearing the pass flags means no seat starts having passed.
            pile.CopyTo(Field<int[]>("dropCardNo"), 0);
            Set("sutebaTop", pile.Length);
            Set("dropCount", pile.Length);
            Set("timer", 0f);
            Array.Clear(Field<bool[]>("isPass"));
            game.playerNo = seat;
        }

        static int[] Hand(int seat)
        {
            // Keeps slot order, so a dealt hand comes out in the sorted order that the deal test
            // checks.
            return Field<int[]>("myCardNo").Skip(seat * 13).Take(13).Where(c => c != 99).ToArray();
        }

        // Aces (0-3) and twos (4-7) are the strongest.
        static int Power(int card)
        {
            // card / 4 is the rank index, shifted up by 13 for aces and twos. So card 44 gives 11,
            // card 3 (an ace) gives 13 and card 5 (a two) gives 14, above every other rank.
            return card < 8 ? card / 4 + 13 : card / 4;
        }

        static string Name(int card)
        {
            // Suit comes from card % 4 and number from card / 4 + 1, so card 6 is "Clover2".
            return new[] { "Spade", "Diamond", "Clover", "Heart" }[card % 4] + (card / 4 + 1);
        }

        static float SlotHeight(int slot)
        {
            // A tapped card rises 0.1 in y, so the slot's height shows whether it is selected.
            return Scene.Find("/Yama/myCard " + slot).transform.position.y;
        }

        // Runs frames until done; on its turns the player leads its lowest card or passes.
        static void Play(Func<bool> done)
        {
            // Capped at 20000 frames; the assert after the loop fails if done never came true.
            // Hands are dealt sorted by Power, so slot 0 is the weakest card, which is tapped and
            // dropped with Button2. PlayersTurn is read again after the drop, so Button3 (pass) is
            // only clicked while the turn is still the player's; otherwise one frame is waited.
            for (int frame = 0; frame < 20000 && !done(); frame++)
            {
                if (PlayersTurn && Leads)
                {
                    Scene.Run("tap /Yama/myCard 0");
                    Scene.Run("click /Canvas/Game/Button2");
                }
                Scene.Run(PlayersTurn ? "click /Canvas/Game/Button3" : "wait 1");
            }
            Assert.True(done());
        }

        static void Deal()
        {
            Scene.Load();
            // TopMenu Button3 opens the Game panel and its Button1 starts the deal. Frames then
            // run until the game reaches the move stage.
            Scene.Run("click /Canvas/TopMenu/Button3");
            Scene.Run("click /Canvas/Game/Button1");
            Play(() => game.state == 3);
        }

        static void DealUntilThePlayerLeads()
        {
            Deal();
            // Redeals up to 60 times until seat 0 gets the first move.
            for (int i = 0; i < 60 && !PlayersTurn; i++)
            {
                Deal();
            }
            Assert.True(PlayersTurn);
        }

        [Fact]
        public void DealGivesEachSeatThirteenSortedCardsAndShowsWhoseTurnItIs()
        {
            Deal();
            for (int seat = 0; seat < 4; seat++)
            {
                int[] powers = Hand(seat).Select(Power).ToArray();
                Assert.Equal(13, powers.Length);
                Assert.Equal(powers.OrderBy(p => p), powers);
            }
            Assert.Equal(game.playerNo == 0 ? "your turn" : "#" + game.playerNo + " thinking", game.status);
            Scene.Run("wait 1");
            // After one frame, the panel's StatusText shows game.status and Text shows the dealing
            // message.
            Assert.Equal(game.status, Scene.Find("/Canvas/Game/StatusText").GetComponent<Text>().text);
            Assert.Equal("#4 delivering", Scene.Find("/Canvas/Game/Text").GetComponent<Text>().text);
        }

        [Fact]
        public void PlayerTapsACardAndDropsItOnThePileButCannotPassOnALead()
        {
            DealUntilThePlayerLeads();
            // Passing on a lead is refused: the turn stays with the player and no pass is flagged.
            Scene.Run("click /Canvas/Game/Button3");
            Assert.True(PlayersTurn);
            Assert.False(Field<bool[]>("isPass")[0]);

            int card = Hand(0)[0];
            float height = SlotHeight(0);
            Scene.Run("tap /Yama/myCard 0");
            // Tapping raises the card 0.1, compared to three decimal places; dropping with Button2
            // lowers it again.
            Assert.Equal(height + 0.1f, SlotHeight(0), 3);

            Scene.Run("click /Canvas/Game/Button2");
            Assert.Equal("#0 " + Name(card), game.status);
            Assert.Equal(height, SlotHeight(0), 3);
            Play(() => Field<int>("sutebaTop") == 1);
            Assert.Equal(card, Top);
            Assert.Equal(12, Hand(0).Length);
        }

        [Fact]
        public void FollowingAStrongerCardTheWeakerOneCannotBeSelected()
        {
            DealUntilThePlayerLeads();
            // Plays until the player must follow and holds some card no stronger than the top one.
            Play(() => PlayersTurn && !Leads && Hand(0).Any(c => Power(c) <= Power(Top)));
            // Searches only slots 0 to 12, which are seat 0's, and skips empty 99 slots.
            int slot = Array.FindIndex(Field<int[]>("myCardNo"), 0, 13, c => c != 99 && Power(c) <= Power(Top));
            float height = SlotHeight(slot);
            Scene.Run("tap /Yama/myCard " + slot);
            Assert.Equal(height, SlotHeight(slot));
            // No entry of myCardSelectedNo is 1, so nothing was selected.
            Assert.DoesNotContain(1, Field<int[]>("myCardSelectedNo"));
        }

        [Fact]
        public void AGroupIsNeverMadeUpWithTheNextSeatsCards()
        {
            Deal();
            // The player's last card, a two, and seat 1's first card, another two, on a pair of 5s.
            Table(0, new[] { 21, 22 }, new[] { 8, 12, 16, 20, 24, 28, 32, 36, 40, 44, 48, 0, 4 }, new[] { 5, 6, 7 }, new int[0], new int[0]);
            // Slots 12 and 13 sit side by side in myCardNo but belong to seats 0 and 1, and both
            // cards have Power 14.
            Scene.Run("tap /Yama/myCard 12");
            Assert.DoesNotContain(1, Field<int[]>("myCardSelectedNo"));

            // Seat 1 holds pairs of 3s to 8s and a 10, seat 2 two 10s, on a pair of 9s.
            Table(1, new[] { 32, 33 }, new int[0], new[] { 10, 11, 14, 15, 18, 19, 22, 23, 26, 27, 30, 31, 37 }, new[] { 38, 39 }, new int[0]);
            Scene.Run("wait 1");
            Assert.Equal("#1 pass", game.status);
        }

        [Fact]
        public void AiSeatsLeadAGroupOfOneRankAndPassWhenTheyCannotFollow()
        {
            Deal();
            Play(() => game.state == 4 && game.playerNo != 0 && Leads);
            // The group is dropCount consecutive myCardNo slots starting at slot no. It is checked
            // while state is 4, and only after state leaves 4 does the hand shrink by the group
            // size.
            int seat = game.playerNo, count = Field<int>("dropCount"), first = Field<int>("no"), held = Hand(seat).Length;
            int[] group = Field<int[]>("myCardNo").Skip(first).Take(count).ToArray();
            Assert.Single(group.Select(Power).Distinct());
            string names = string.Join("+", group.Select(Name));
            Assert.Equal("#" + seat + " drop " + names, game.status);
            // Seat n's speech shows on Main.chcc[n + 2].
            Assert.Equal("drop\n" + names, Main.chcc[seat + 2].talkText);
            Play(() => game.state != 4);
            Assert.Equal(held - count, Hand(seat).Length);

            Play(() => game.status.EndsWith(" pass") && !game.status.StartsWith("#0"));
            // Status reads like "#2 pass", so its second character is the seat digit.
            seat = game.status[1] - '0';
            Assert.Equal("pass", Main.chcc[seat + 2].talkText);
            Assert.True(Field<bool[]>("isPass")[seat]);
        }

        [Fact]
        public void FinishedGameDealsAgain()
        {
            Deal();
            // State 1 follows a finished game, and the next state 3 comes with all four hands
            // refilled to 13.
            Play(() => game.state == 1);
            Play(() => game.state == 3);
            Assert.All(Enumerable.Range(0, 4), seat => Assert.Equal(13, Hand(seat).Length));
        }
    }
}

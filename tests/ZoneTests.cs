/*
 * Fires trigger enter and exit on scene objects through Scene.Run and checks the area, costume and
 * game flags set on Character and Main. Each test reloads the scene and runs one frame before any
 * trigger. /Chara n is Main.chcc[n], the character Load returns for slot n.
 */
using UnityEngine;
using Xunit;
using Yandere;

namespace Tests
{
    // water.cs and weapon.cs, through the example's trigger commands.
    public class ZoneTests
    {
        static Main main => Scene.Find("/Main").GetComponent<Main>();

        static Character Load(int slot)
        {
            Scene.Load();
            Scene.Run("wait 1");
            return Main.chcc[slot];
        }

        [Fact]
        public void PoolPutsTheSwimsuitOnAndLeavingItTheSavedCostume()
        {
            Character girl = Load(0), boy = Main.chcc[1];
            // cosNo is the saved costume: the pool shows costume 3 on chcc[0], and leaving puts
            // back 5.
            girl.cosNo = 5;
            Scene.Run("enter /Chara0 poolInTrigger");
            Scene.Run("enter /Chara1 swimCollider");
            Assert.Equal(3, girl.nowCosNo);
            // Through swimCollider, chcc[1] gets costume 1 and all of inPool, isSwim and inWater.
            Assert.Equal(1, boy.nowCosNo);
            Assert.True(girl.inPool && boy.inPool && boy.isSwim && boy.inWater);

            Scene.Run("exit /Chara0 poolInTrigger");
            Scene.Run("exit /Chara1 swimCollider");
            Assert.Equal(5, girl.nowCosNo);
            Assert.False(girl.inPool || boy.isSwim);
        }

        [Fact]
        public void AreaFlagsFollowEnterAndExit()
        {
            Character c = Load(1);
            foreach (string zone in new[] { "MensToiletArea", "WomensToiletArea", "DressingArea", "BasementArea" })
            {
                Scene.Run("enter /Chara1 " + zone);
            }
            // Each area sets its own flag, and all four can hold at once.
            Assert.True(c.inMensToilet && c.inWomensToilet && c.inDressingArea && c.inBasement);
            foreach (string zone in new[] { "MensToiletArea", "WomensToiletArea", "DressingArea", "BasementArea" })
            {
                Scene.Run("exit /Chara1 " + zone);
            }
            Assert.False(c.inMensToilet || c.inWomensToilet || c.inDressingArea || c.inBasement);
        }

        [Fact]
        public void Type45KeepsItsCostumeAndType50TracksNoArea()
        {
            Character keeper = Load(3), other = Main.chcc[4];
            Scene.Run("enter /Chara3 poolInTrigger");
            // chcc[3] gets inPool, but its costume stays 0.
            Assert.True(keeper.inPool);
            Assert.Equal(0, keeper.nowCosNo);

            Scene.Run("enter /Chara4 poolInTrigger");
            Scene.Run("enter /Chara4 MensToiletArea");
            // chcc[4] sets neither the pool flag nor the toilet flag.
            Assert.False(other.inPool || other.inMensToilet);
        }

        [Fact]
        public void BatterWithTheBatGetsTheFirstNearCharacterAsPitcherAndLeavingUndoesIt()
        {
            Character batter = Load(2), pitcher = Main.chcc[1];
            Scene.Run("enter /Chara2 inBatterBox");
            // chcc[2] holds the bat at load, and entering the box starts the game without sound2
            // playing.
            Assert.True(main.inBatterBox);
            Assert.False(main.sound2.isPlaying);
            Assert.True(batter.anim.GetBool("Hitter"));
            Assert.Equal(batter.transform, main.bat0.transform.parent);
            // chcc[1], the first near character, becomes pitcher with state 51 and the talk lines
            // set.
            Assert.Equal(1, main.pitcherNo);
            Assert.Equal(51, pitcher.state);
            Assert.Equal("Let's play", batter.talkText);
            Assert.Equal("Okay", pitcher.talkText);
            Vector3 toBatter = batter.transform.position - pitcher.transform.position;
            // The pitcher's forward matches the unit vector toward the batter within three decimal
            // places, so it faces the batter.
            Assert.Equal(0, Vector3.Distance(pitcher.transform.forward, toBatter * (1 / toBatter.magnitude)), 3);

            Scene.Run("exit /Chara2 inBatterBox");
            Assert.False(main.inBatterBox);
            Assert.False(batter.anim.GetBool("Hitter"));
            // Leaving takes the bat out of the batter's hand, and its parent is null again.
            Assert.Null(main.bat0.transform.parent);
        }

        [Fact]
        public void PitcherSkipsTheFarAndTheDeadAndNoBatMeansNoGame()
        {
            Load(1).isDead = true;
            Scene.Run("enter /Chara2 inBatterBox");
            // Each Load starts from a fresh scene; with chcc[1] dead, the pitcher is chcc[3].
            Assert.Equal(3, main.pitcherNo);

            Load(2).holdItem = null;
            Scene.Run("enter /Chara2 inBatterBox");
            // With no held item the box starts nothing, and pitcherNo is -1.
            Assert.False(main.inBatterBox);
            Assert.Equal(-1, main.pitcherNo);
        }

        [Fact]
        public void OnlyThePlayerLeavingThePhotoBoothEndsIt()
        {
            Load(1);
            main.inPrecra = true;
            Scene.Run("exit /Chara1 inPrikura");
            // chcc[1] leaving keeps inPrecra set; only chcc[2], the player, ends it.
            Assert.True(main.inPrecra);
            Scene.Run("exit /Chara2 inPrikura");
            Assert.False(main.inPrecra);
        }

        [Fact]
        public void MinesGoOffForAnyoneButThePlayer()
        {
            Load(2);
            Scene.Run("enter /Chara2 Mine");
            // chcc[2] leaves the Mine in place. chcc[1] sets it off and it is removed, and chcc[0]
            // does the same with BigMine.
            Assert.NotNull(Scene.Find("/Mine"));
            Scene.Run("enter /Chara1 Mine");
            Scene.Run("enter /Chara0 BigMine");
            Assert.Null(Scene.Find("/Mine"));
            Assert.Null(Scene.Find("/BigMine"));
        }

        [Fact]
        public void AFreeWeaponRidesTheCartAndAHeldOnePassesThrough()
        {
            Load(2);
            Scene.Run("enter /Knife cart");
            Scene.Run("enter /Chara2/Bat cart");
            // The loose Knife is moved under /cart and made kinematic, while the Bat held by
            // chcc[2] stays under Chara2 and is not made kinematic.
            Assert.True(Scene.Find("/cart/Knife").GetComponent<Rigidbody>().isKinematic);
            GameObject bat = Scene.Find("/Chara2/Bat");
            Assert.False(bat.GetComponent<Rigidbody>().isKinematic);
        }
    }
}

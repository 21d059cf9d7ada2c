/*
 * Loads the scene and checks what start-up leaves behind. It then clicks through TopMenu, its
 * panels, the outfit list and the Move panel via Scene.Run. Each test calls Scene.Load first,
 * since all of them share the loaded scene and the game's statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Yandere;

// The scene and the game's statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SceneTests
    {
        /// <summary>
        /// Listed in TopMenu order: Button n opens panels[n - 1].
        /// </summary>
        static readonly string[] panels = { "SetupMenu", "Move", "Game", "Kakunin", "Mission", "SmartPhone", "Chat", "Ghost", "Kuji" };

        [Fact]
        public void StartSetsTheSceneUpAndOpensOnTopMenu()
        {
            // Scene.Load returns the start-up log, which holds the finished message.
            Assert.Contains("main start finished", Scene.Load());
            Main main = Scene.Find("/Main").GetComponent<Main>();

            Assert.True(Scene.Find("/Canvas/TopMenu").activeSelf);
            Assert.All(panels, p => Assert.False(Scene.Find("/Canvas/" + p).activeSelf));
            // Houses are numbered past the House-tagged object that has no house.
            Assert.Equal(0, Scene.Find("/House1").GetComponent<house>().no);
            Assert.Equal(1, Scene.Find("/House2").GetComponent<house>().no);
            // The first two entries of myHome are the two houses, in that order.
            Assert.Equal(new[] { "House1", "House2" }, main.myHome.Take(2).Select(t => t.name));
            Assert.False(Scene.Find("/Shed").GetComponent<MeshRenderer>().enabled);
            Assert.False(Scene.Find("/Respawn0").GetComponent<MeshRenderer>().enabled);
            Assert.False(Scene.Find("/SCHOOL_ALL/pool/poolNavMesh").GetComponent<MeshRenderer>().enabled);
            Assert.Equal("long", main.ClockLong2[0].name);
            Assert.Equal(main.skyboxMorning, RenderSettings.skybox);
            Assert.False(Scene.Find("/Snow").activeSelf);
            Assert.NotNull(Scene.Find("/Canvas/Game/StatusText").GetComponent<UnityEngine.UI.Outline>());

            // Characters take their slots now and their Respawn markers a frame later.
            Assert.Equal("Chara4", Main.ch[4].name);
            // maxPlayer is the highest index in Main.ch, while chcc[6] stays null at start.
            Assert.Equal(Main.ch.Count - 1, main.maxPlayer);
            Assert.Null(Main.chcc[6]);
            Scene.Run("wait 1");
            Assert.Equal(20, Main.ch[0].transform.position.x);
        }

        [Fact]
        public void TopMenuOpensEachPanelAndItsButtonsBringTopMenuBack()
        {
            Scene.Load();
            // Each panel's button that brings TopMenu back, in the same order as panels.
            string[] back = { "SetupMenu/Button1", "Move/Button1", "Game/Button4", "Kakunin/Button2", "Mission/Button1", "SmartPhone/Button1", "Chat/Button (2)", "Ghost/Button", "Kuji/Button2" };
            for (int n = 1; n <= 9; n++)
            {
                Scene.Run("click /Canvas/TopMenu/Button" + n);
                Assert.False(Scene.Find("/Canvas/TopMenu").activeSelf);
                // Exactly one panel is open, and it is the one for this button.
                Assert.Equal(panels[n - 1], Assert.Single(panels, p => Scene.Find("/Canvas/" + p).activeSelf));

                Scene.Run("click /Canvas/" + back[n - 1]);
                Assert.True(Scene.Find("/Canvas/TopMenu").activeSelf);
                Assert.DoesNotContain(panels, p => Scene.Find("/Canvas/" + p).activeSelf);
            }
            // A click on an object that is no longer shown is refused with a message rather than
            // an exception.
            Assert.Contains("is not shown", Scene.Run("click /Canvas/Kuji/Button2"));
        }

        [Fact]
        public void OutfitButtonsDressThePlayerUntilSetupMenuPicksAnother()
        {
            Scene.Load();
            Scene.Run("click /Canvas/TopMenu/ScrollView/Content/NekoMimi01/Button");
            // The outfit buttons dress Main.chcc[2] at first.
            Assert.Equal(2, Main.chcc[2].hairNo);

            Scene.Run("click /Canvas/TopMenu/Button1");
            // SetupMenu Button3 makes chcc[3] the character who gets dressed. It must also bring
            // TopMenu back, or the next click could not reach the outfit list.
            Scene.Run("click /Canvas/SetupMenu/Button3");
            Main.chcc[3].cosNo = 4;
            // A new hair also applies the character's cosNo as nowCosNo (4 here), while chcc[2]
            // keeps hair 2.
            Scene.Run("click /Canvas/TopMenu/ScrollView/Content/KohakuHair/Button");
            Assert.Equal(22, Main.chcc[3].hairNo);
            Assert.Equal(4, Main.chcc[3].nowCosNo);
            Assert.Equal(2, Main.chcc[2].hairNo);
        }

        [Fact]
        public void MoveButtonsPutThePlayerBesideACharacterAndOnlyForFilledSlots()
        {
            Scene.Load();
            Scene.Run("wait 1");
            Scene.Run("click /Canvas/TopMenu/Button2");
            // Move only has buttons for filled character slots, and Button6 is hidden.
            Assert.Contains("is not shown", Scene.Run("click /Canvas/Move/Button6"));

            Scene.Run("click /Canvas/Move/Button4");
            // Button4 puts Main.ch[2] 1 unit from Main.ch[4], to three decimal places, and returns
            // to TopMenu.
            Assert.Equal(1, Vector3.Distance(Main.ch[2].transform.position, Main.ch[4].transform.position), 3);
            Assert.True(Scene.Find("/Canvas/TopMenu").activeSelf);
        }
    }
}

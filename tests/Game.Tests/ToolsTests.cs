/*
 * Drives the ToolsExample scene's job buttons and reads the outcome in the scene tree, in
 * component values or in the player's Screen text. The tests cover fade and Spine scene changes,
 * the snapshot popup, the popup menu with its saved sound and vibrate switches, the static splash,
 * language-driven text and image, the FPS label and a bounds report. The last two tests check
 * GameUtils' random helpers statistically over many runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The template framework's jobs, tried from the ToolsExample scene, and the rules of GameUtils' random helpers.</summary>
    public class ToolsTests
    {
        const string Close = "UIRoot/SnapshotPopup/content/SnapshotBg/ButtonClose";

        [Fact]
        public void GotoSceneFadesInOverTheOldSceneLoadsTheNextAndFadesOut()
        {
            Scene.Start("ToolsExample");
            var before = Player.Find("UIRoot/Jobs");
            // Fade timeline: at 0.4 s the cover is partly opaque over the old UI, and at 1.0 s it
            // is opaque and the old UIRoot is gone. Then the next scene loads, the cover fades
            // back to 0 and LoadingScene is removed.
            Player.Click("UIRoot/Jobs/GotoFade");
            Player.Wait(0.4f);
            var cover = Player.Find("LoadingScene/Content").GetComponent<CanvasGroup>();
            Assert.InRange(cover.alpha, 0.1f, 0.9f);
            Assert.True(Player.Exists("UIRoot/Jobs"));
            Player.Wait(0.6f);
            Assert.Equal(1f, cover.alpha);
            Assert.False(Player.Exists("UIRoot"));
            Assert.True(Player.WaitUntil(() => !LoadingScene.IsLoading, 3));
            Assert.False(Player.Exists("LoadingScene"));
            Assert.Equal(0f, cover.alpha);
            // The Jobs object found now is a new instance from the reloaded scene.
            Assert.NotSame(before, Player.Find("UIRoot/Jobs"));
        }

        [Fact]
        public void GotoSceneWithTheSpineAnimationMovesOnAsEachAnimationCompletes()
        {
            Scene.Start("ToolsExample");
            Player.Click("UIRoot/Jobs/GotoSpine");
            Player.Wait(0.5f);
            // Spine states in order: aniIn while the old scene shows, aniIdle looping while the
            // old UI is gone, and aniOut once the new UI exists.
            Assert.Contains("LoadingAnimation  spine=aniIn\n", Player.Screen());
            Assert.True(Player.Exists("UIRoot/Jobs"));
            Player.Wait(0.5f);
            Assert.Contains("LoadingAnimation  spine=aniIdle(loop)\n", Player.Screen());
            Assert.False(Player.Exists("UIRoot"));
            Assert.True(Player.WaitUntil(() => Player.Screen().Contains("spine=aniOut\n"), 2));
            Assert.True(Player.Exists("UIRoot/Jobs"));
            Assert.True(Player.WaitUntil(() => !LoadingScene.IsLoading, 1));
            Assert.False(Player.Exists("LoadingScene"));
        }

        [Fact]
        public void ASnapshotOpensInThePopupAndClosesOnTheAnimatorEvents()
        {
            Scene.Start("ToolsExample");
            Player.Click("UIRoot/Jobs/Snapshot");
            // The capture is taken on the click itself, sized to the screen, and the same texture
            // is shown in the popup's RawImage.
            var shot = GameUtils.GetLastScreenshotTexture2D();
            Assert.Equal(new Vector2(Screen.width, Screen.height), new Vector2(shot.width, shot.height));
            Assert.Same(shot, Player.Find("UIRoot/SnapshotPopup/content/SnapshotBg/SnapTexture").GetComponent<RawImage>().texture);
            // Close can't be clicked while the popup opens, so Click throws until 0.5 s have
            // passed.
            Assert.Throws<InvalidOperationException>(() => Player.Click(Close));
            Player.Wait(0.5f);
            Player.Click(Close);
            // After the click the popup stays for its closing animation; once it is gone, the
            // stored screenshot is cleared to null.
            Assert.True(Player.Exists("UIRoot/SnapshotPopup"));
            Player.Wait(0.5f);
            Assert.False(Player.Exists("UIRoot/SnapshotPopup"));
            Assert.Null(GameUtils.GetLastScreenshotTexture2D());
        }

        [Fact]
        public void PopupMenuSlidesItsButtonsOutAndKeepsSoundAndVibrate()
        {
            // The data folder is kept so the second Player.Start below reuses it and reads the
            // saved switches.
            string data = Scene.Start("ToolsExample");
            Player.Click("UIRoot/PopupMenu/MianBtn");
            Player.Wait(0.4f);
            // After 0.4 s the buttons have slid out to x = −100 on the horizontal row and y = 200
            // on the vertical one.
            Assert.Equal(-100f, Player.Find("UIRoot/PopupMenu/H/ShareBtn").transform.localPosition.x, 3);
            Assert.Equal(200f, Player.Find("UIRoot/PopupMenu/V/VibrateBtn").transform.localPosition.y, 3);
            Player.Click("UIRoot/PopupMenu/V/VoiceBtn");
            Player.Click("UIRoot/PopupMenu/V/VibrateBtn");
            Assert.True(WJSound2D.Mute);
            // The restart reuses the data folder without going through Scene.Start, so the off
            // sprites show that sound and vibrate settings survived.
            Player.Start("ToolsExample", data);
            Player.Click("UIRoot/PopupMenu/MianBtn");
            Assert.Equal("btn_soundOff(Clone)", Player.Find("UIRoot/PopupMenu/V/VoiceBtn").GetComponent<Image>().sprite.name);
            Assert.Equal("btn_shakeOff(Clone)", Player.Find("UIRoot/PopupMenu/V/VibrateBtn").GetComponent<Image>().sprite.name);
            Player.Wait(0.4f);
            Player.Click("UIRoot/PopupMenu/MianBtn");
            Player.Wait(0.4f);
            // A second click on the main button folds the menu, and VoiceBtn is no longer found.
            Assert.False(Player.Exists("UIRoot/PopupMenu/V/VoiceBtn"));
        }

        [Fact]
        public void StaticSplashShowsOnceAndFadesAwayOnHide()
        {
            Scene.Start("ToolsExample");
            Player.Click("UIRoot/Jobs/SplashShow");
            Player.Click("UIRoot/Jobs/SplashShow");
            // Showing twice still leaves a single StaticSplash, whose camera renders at depth 99.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<StaticSplash>());
            Assert.Equal(99f, Player.Find("__StaticSplash__").GetComponent<Camera>().depth);
            Player.Click("UIRoot/Jobs/SplashHide");
            // Right after hiding, the splash quad is still there; the whole splash is gone within
            // 0.4 s.
            Assert.True(Player.Exists("__StaticSplash__/__splashQuad"));
            Player.Wait(0.4f);
            Assert.False(Player.Exists("__StaticSplash__"));
        }

        /// <summary>
        /// The subclass reaches StringsTemplate's static cache. Reload sets the language, empties
        /// msData and clears msIsInit, so the strings are read again on the next lookup.
        /// </summary>
        class Strings : StringsTemplate
        {
            public static void Reload(SystemLanguage language)
            {
                SettingReader.ScriptableObject.Language = language;
                msData.Clear();
                msIsInit = false;
            }
        }

        [Fact]
        public void TextAndImageAdaptersFollowTheLanguageSetting()
        {
            try
            {
                Strings.Reload(SystemLanguage.English);
                Scene.Start("ToolsExample");
                Assert.Equal("Share", Player.Find("UIRoot/Label").GetComponent<Text>().text);
                // English sets no flag sprite, while Chinese uses flag_cn.
                Assert.Null(Player.Find("UIRoot/Flag").GetComponent<Image>().sprite);
                Strings.Reload(SystemLanguage.Chinese);
                Scene.Start("ToolsExample");
                Assert.Equal("分享", Player.Find("UIRoot/Label").GetComponent<Text>().text);
                Assert.Equal("flag_cn(Clone)", Player.Find("UIRoot/Flag").GetComponent<Image>().sprite.name);
            }
            finally { Strings.Reload(SystemLanguage.English); }
        }

        [Fact]
        public void FPSDisplaysLabelShowsTheFrameTimeTheGameRunsAt()
        {
            Scene.Start("ToolsExample");
            Player.Wait(3);
            // After 3 s the label shows the frame time at 30 fps: 1000 / 30 = 33.3 ms.
            Assert.Contains("  Jobs  gui=\"33.3 ms (30 fps)\"\n", Player.Screen());
        }

        [Fact]
        public void TheBoundsOfTheHairQuadAreItsMeshScaledAndPlacedInTheWorld()
        {
            Scene.Start("ToolsExample");
            Player.Click("UIRoot/Jobs/Bounds");
            // The Hair quad's reported bounds are centred at (5, 0, 0) and measure 4 × 4 with no
            // depth.
            Assert.StartsWith("Hair bounds center (5.0, 0.0, 0.0) size (4.0, 4.0, 0.0)\n", Scene.Text("UIRoot/Report"));
        }

        [Fact]
        public void RandomSortIsAShuffleThatCanPutAnyElementAnywhere()
        {
            // For each n, 400 shuffles must each stay a permutation, and together they must place
            // every value at every index: n × n pairs, for example 9 when n = 3.
            foreach (int n in new[] { 2, 3, 5 })
            {
                var seen = new HashSet<(int, int)>();
                for (int run = 0; run < 400; run++)
                {
                    var list = Enumerable.Range(0, n).ToList();
                    GameUtils.RandomSort(list);
                    Assert.Equal(Enumerable.Range(0, n), list.OrderBy(x => x));
                    for (int i = 0; i < n; i++) seen.Add((list[i], i));
                }
                Assert.Equal(n * n, seen.Count);
            }
        }

        [Fact]
        public void RandomPicksStayInTheirRangeAndRepeatNothingUntilItIsUsedUp()
        {
            for (int run = 0; run < 50; run++)
            {
                // Asking for 4 of 6 gives 4 distinct values within 0..5.
                var unique = GameUtils.GetUniqueRandom(6, 4);
                Assert.Equal(4, unique.Distinct().Count());
                Assert.All(unique, x => Assert.InRange(x, 0, 5));
            }
            // Asking for 6, or even 9, gives exactly 0..5 in ascending order.
            Assert.Equal(Enumerable.Range(0, 6), GameUtils.GetUniqueRandom(6, 6));
            Assert.Equal(Enumerable.Range(0, 6), GameUtils.GetUniqueRandom(6, 9));

            // Both bounds are inclusive: 300 draws from (3, 5) hit 3, 4 and 5.
            var drawn = Enumerable.Range(0, 300).Select(_ => GameUtils.RandomInt(3, 5)).ToList();
            Assert.Equal(new[] { 3, 4, 5 }, drawn.Distinct().OrderBy(x => x));

            var set = new HashSet<int>();
            // The set records what was drawn, so five draws from 1..5 give each number once. The
            // sixth call still returns a value in range and leaves the set holding only that
            // value.
            var cycle = Enumerable.Range(0, 5).Select(_ => GameUtils.RandomIntNotRepeat(1, 5, set)).ToList();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, cycle.OrderBy(x => x));
            Assert.InRange(GameUtils.RandomIntNotRepeat(1, 5, set), 1, 5);
            Assert.Single(set);

            var items = new List<string> { "a", "b", "c" };
            // Over 200 picks every element turns up; an empty list gives null.
            Assert.Equal(items, Enumerable.Range(0, 200).Select(_ => GameUtils.RandomList(items)).Distinct().OrderBy(x => x));
            Assert.Null(GameUtils.RandomList(new List<string>()));
        }
    }
}

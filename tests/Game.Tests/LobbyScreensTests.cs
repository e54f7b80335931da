/*
 * Walks the lobby screens of a logged-in account against a ServerFixture shared by the class. It
 * covers the hero gallery with its unlock routes, buying a hero, check-in, the medal chest, the
 * spells list, the daily notice and the settings. Online helpers log a keyed account into the
 * lobby, and changes made to Online.Account before a login are what the client then sees. Each
 * test uses its own account key, so server-side state does not carry over between tests.
 * Assertions go through scene paths, shown texts and sprites, toasts and the client's LobbyData.
 */
using System.Linq;
using MainLogic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LobbyScreensTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture f;
        public LobbyScreensTests(ServerFixture f) { this.f = f; }
        const string Heroes = "UIRoot/Panel_heroList";
        /// <summary>
        /// Gallery rows are instantiated clones addressed by index, as in Rows + "[4]".
        /// </summary>
        const string Rows = Heroes + "/ListView/Viewport/Content/ListItem(Clone)";

        static bool Shown(string path) { return Player.Exists(path); }

        [Fact]
        public void TheHeroGalleryShowsEachHerosStatsAndUnlockRouteAndKeepsTheChosenHero()
        {
            Online.ReturningPlayer(f, "heroes");
            Player.Click("UIRoot/Panel_lobby/RightButtons/Button_champions");
            // Waits until ten rows exist and the first row shows as chosen, so the list is fully
            // built before any click.
            Assert.True(Player.WaitUntil(() => Player.Exists(Rows + "[9]") && Scene.Sprite(Rows + "[0]/choose_bg") == "unlocked_chosen", 5));
            Assert.Equal("Knight", Scene.Text(Rows + "[0]/Text_name"));
            Assert.Equal("locked", Scene.Sprite(Rows + "[2]/choose_bg"));

            Player.Click(Rows + "[4]/choose_bg");                   // Assassin: 1000 gold
            Player.Wait(0.5f);
            Assert.Equal("Assassin", Scene.Text(Heroes + "/HeroBg/bg_name/Text_name"));
            Assert.True(Shown(Heroes + "/ChooseUI/Button_buy"));
            Assert.Equal("Unlock her by 1000 golds.", Scene.Text(Heroes + "/ChooseUI/Image_desc/Text_desc"));
            Player.Click(Heroes + "/ChooseUI/Button_buy");
            // The account has less than the 1000 gold the Assassin costs, so buying is refused
            // with a toast.
            Assert.True(Player.WaitUntil(() => Scene.LastToast() == "Not enough gold", 5));

            Player.Click(Rows + "[3]/choose_bg");                   // Paladin: 3 ad videos
            Player.Wait(0.5f);
            Assert.True(Shown(Heroes + "/ChooseUI/Button_adsprogress"));
            Assert.False(Shown(Heroes + "/ChooseUI/Button_buy"));
            // Ad unlocks show progress instead of a buy button, starting at 0 of 3 views.
            Assert.Equal("0/3", Scene.Text(Heroes + "/ChooseUI/Button_adsprogress/Text_progress"));
            Player.Click(Rows + "[5]/choose_bg");                   // Druid: 7 days of check-in
            Player.Wait(0.5f);
            Assert.True(Shown(Heroes + "/ChooseUI/Image_progress"));
            Assert.Equal("Unlock him by check-in 7 days.", Scene.Text(Heroes + "/ChooseUI/Image_desc/Text_desc"));

            Player.Click(Rows + "[1]/choose_bg");                   // Mage, owned
            Player.Wait(0.5f);
            Assert.Equal("Mage", Scene.Text(Heroes + "/HeroBg/bg_name/Text_name"));
            Player.Click(Heroes + "/ChooseUI/Button_choose");
            Assert.True(Player.WaitUntil(() => Scene.LastToast() == "Hero chosen", 5));
            // After choosing, the button turns into the "choosing" state, which marks the current
            // hero.
            Assert.True(Shown(Heroes + "/ChooseUI/Button_chooseing"));

            // Logging in again must show the chosen hero's model in the lobby camera, so the
            // choice is kept on the server.
            Online.ReturningPlayer(f, "heroes");
            Assert.True(Player.Exists("UIRoot/Panel_lobby/HeroCamera/child0/hero2(Clone)"));
        }

        [Fact]
        public void BuyingAHeroSpendsGoldOnTheServerAndUnlocksItInTheGallery()
        {
            InLobby("buyer");
            // The gold is set on the server account after entering the lobby; 1500 - 1000 leaves
            // the 500 checked after the purchase.
            Online.Account(f, "buyer").Gold = 1500;
            Player.Click("UIRoot/Panel_lobby/RightButtons/Button_champions");
            Assert.True(Player.WaitUntil(() => Player.Exists(Rows + "[9]") && Scene.Sprite(Rows + "[0]/choose_bg") == "unlocked_chosen", 5));
            Player.Click(Rows + "[4]/choose_bg");
            Player.Wait(0.5f);
            Player.Click(Heroes + "/ChooseUI/Button_buy");
            Assert.True(Player.WaitUntil(() => Scene.LastToast() == "Hero bought", 5));
            Player.Wait(1);
            Assert.Equal("500", Scene.Text("UIRoot/Panel_lobby/Gold"));
            Assert.Equal("Assassin", Scene.Text(Heroes + "/HeroBg/bg_name/Text_name"));
            Assert.False(Player.Exists(Heroes + "/ChooseUI/Button_buy"));
            Assert.True(Player.Exists(Heroes + "/ChooseUI/Button_choose"));
            // A new hero puts a badge on the champions button, and closing the gallery clears it.
            Assert.True(Player.Exists("UIRoot/Panel_lobby/RightButtons/Button_champions/Badge"));
            Player.Click(Heroes + "/Button_close");
            Assert.False(Player.Exists("UIRoot/Panel_lobby/RightButtons/Button_champions/Badge"));
        }

        /// <summary>The once-a-day queue: the notice, then the check-in, each when only the lobby shows.</summary>
        static void CloseDailyPopUps()
        {
            // The notice comes first and the check-in opens only after it is closed.
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_notice"), 5));
            Player.Click("UIRoot/Panel_notice/Close");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_checkin"), 5));
        }

        void InLobby(string key) { Online.InLobby(f, key); }

        [Fact]
        public void CheckInShowsSevenDaysCollectsOnceADayAndTheGoldFliesIntoTheCounter()
        {
            Online.ReturningPlayer(f, "checkin");
            Assert.True(Player.Exists("UIRoot/Panel_lobby/RightButtons/Button_checkIn/Badge"));
            CloseDailyPopUps();
            const string Days = "UIRoot/Panel_checkin/checkin/";
            Assert.True(Player.Exists(Days + "Day1/Image_choose"));
            Assert.Equal("X100", Scene.Text(Days + "Day1/Image_choose/Image_coin/Text_num"));
            Assert.Equal("X400", Scene.Text(Days + "Day6/Image_normal/Image_coin/Text_num"));
            Assert.Equal("Druid", Scene.Text(Days + "Day7/modle/Text_name"));

            Player.Click("UIRoot/Panel_checkin/Button_collect");
            Assert.True(Player.WaitUntil(() => Player.Exists(Days + "Day1/Image_done"), 5));
            Assert.True(Player.Exists(Days + "Day2/Image_choose"));
            Assert.False(Player.Exists("UIRoot/Panel_lobby/RightButtons/Button_checkIn/Badge"));
            Player.Click("UIRoot/Panel_checkin/Button_collect");
            // A second collect on the same day is refused.
            Assert.True(Player.WaitUntil(() => Scene.LastToast() == "Already checked in today", 5));

            // Collecting does not yet raise the shown gold: 800 stays until the panel closes, and
            // then the Day1 reward of 100 lands, giving 900 both on screen and in LobbyData.
            Assert.Equal("800", Scene.Text("UIRoot/Panel_lobby/Gold"));
            Player.Click("UIRoot/Panel_checkin/HomeReturn/Button_return");
            Assert.True(Player.WaitUntil(() => Scene.Text("UIRoot/Panel_lobby/Gold") == "900", 5));
            Assert.Equal(900, MLFramework.Lobby.LobbyData.master.gold);
        }

        [Fact]
        public void TheBoxOpensOnlyWithThirtyMedalsAndShowsEachAwardThenTheSummary()
        {
            InLobby("box");
            Player.Click("UIRoot/Panel_lobby/TreasureBox/Button");
            // With too few medals the button only shows a tip over a full-screen cover, and a
            // click on the cover closes it.
            Assert.Equal("Collect 30 medals to open a chest.", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Tips/Text"));
            Assert.True(Player.Exists("UIRoot/FullScreenCover"));
            Player.Click("UIRoot/FullScreenCover");
            Assert.False(Player.Exists("UIRoot/Panel_lobby/TreasureBox/Tips"));

            // 35 medals are set on the server, then the player logs in again so the client reloads
            // them.
            Online.Account(f, "box").Medal = 35;
            InLobby("box");
            // Progress is capped at 30/30 with one chest ready; opening it spends 30, which leaves
            // 5/30.
            Assert.Equal("30/30", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Progress"));
            Assert.Equal("1", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Spot/Text"));
            Player.Click("UIRoot/Panel_lobby/TreasureBox/Button");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_treasures/Anim"), 5));
            Assert.True(Player.Exists("UIRoot/Panel_treasures/Anim/Award/Award_gold") || Player.Exists("UIRoot/Panel_treasures/Anim/Award/Award_hero/Hero"));
            Assert.Equal("5/30", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Progress"));
            // After the award animation, a click moves on to the summary list, and Recieve closes
            // the panel.
            Player.Wait(1.5f);
            Player.Click("UIRoot/Panel_treasures/Anim");
            Assert.True(Player.Exists("UIRoot/Panel_treasures/Result"));
            Assert.True(Player.Exists("UIRoot/Panel_treasures/Result/List/Award_gold(Clone)") || Player.Exists("UIRoot/Panel_treasures/Result/List/Award_hero(Clone)"));
            Player.Click("UIRoot/Panel_treasures/Result/Recieve");
            Assert.False(Player.Exists("UIRoot/Panel_treasures"));
        }

        [Fact]
        public void TheSpellsPanelListsEverySpellAndShowsTheChosenOnesDetail()
        {
            InLobby("spells");
            Player.Click("UIRoot/Panel_lobby/RightButtons/Button_spells");
            const string List = "UIRoot/Panel_spells/Panel_list/SpellList/Viewport/Content/Spell(Clone)";
            // The list must hold at least twelve spells. The first, Fireball, is preselected and
            // its button disabled.
            Assert.True(Player.Exists(List + "[11]"));
            Assert.Equal("Fireball", Scene.Text("UIRoot/Panel_spells/Panel_detail/SpellName"));
            Assert.False(Player.Find(List + "[0]").GetComponent<UnityEngine.UI.Button>().interactable);
            Player.Click(List + "[1]");
            Assert.NotEqual("Fireball", Scene.Text("UIRoot/Panel_spells/Panel_detail/SpellName"));
            // The detail panel takes its icon from the clicked row.
            Assert.Equal(Scene.Sprite(List + "[1]/Icon"), Scene.Sprite("UIRoot/Panel_spells/Panel_detail/SpellIcon"));
            Assert.True(Player.Exists("UIRoot/Panel_spells/Panel_detail/Panel_detail/Detail(Clone)"));
        }

        [Fact]
        public void TheSystemNoticePopsUpOnceADayAndTheNewsButtonShowsIt()
        {
            Online.ReturningPlayer(f, "notice");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_notice"), 5));
            string text = Scene.Text("UIRoot/Panel_notice/Notice");
            Assert.StartsWith("Welcome, ", text);
            Player.Click("UIRoot/Panel_notice/Close");
            Player.Wait(0.5f);
            // Closing the notice brings up the daily check-in, which must be closed before the
            // news button can be reached.
            Player.Click("UIRoot/Panel_checkin/HomeReturn/Button_return");
            Player.Click("UIRoot/Panel_lobby/RightButtons/Button_news");
            Assert.Equal(text, Scene.Text("UIRoot/Panel_notice/Notice"));
        }

        [Fact]
        public void SoundAndVibrateTogglesAreKeptAcrossARestart()
        {
            InLobby("settings");
            Player.Click("UIRoot/Panel_lobby/RightButtons/Button_setting");
            Assert.True(Player.Exists("UIRoot/Panel_setting/Root/Sound/Button_on"));
            Player.Click("UIRoot/Panel_setting/Root/Sound/Button_on");
            // Turning sound off sets AudioListener.volume to 0 at once.
            Assert.Equal(0f, AudioListener.volume);
            Player.Click("UIRoot/Panel_setting/Root/Shake/Image");
            Assert.True(Player.Exists("UIRoot/Panel_setting/Root/Shake/Button_off"));
            Player.Click("UIRoot/Panel_setting/HomeReturn/Button_return");
            // The sound setting is stored in PlayerPrefs (default 1), which is how it survives the
            // restart below.
            Assert.Equal(0, PlayerPrefs.GetInt("setting_sound", 1));

            // A new LobbyScene without logging in must restore the volume and both toggles from
            // the stored settings.
            Player.Start("LobbyScene");
            Player.Frame();
            Assert.Equal(0f, AudioListener.volume);
            // The settings panel is opened by its event rather than by the lobby button.
            MLFramework.Lobby.DispatchEvent(EventName.SHOW_SETTING_PANEL, null);
            Assert.True(Player.Exists("UIRoot/Panel_setting/Root/Sound/Button_off"));
            Assert.True(Player.Exists("UIRoot/Panel_setting/Root/Shake/Button_off"));
        }
    }
}

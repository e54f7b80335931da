/*
 * Tests for the rewarded-video button on the hero list that drive the screen through Player clicks
 * and waits and read the progress text. OpenPaladin is the shared first step: it opens the list,
 * waits for the rows, selects the fourth row and expects its counter at "0/3". One test plays a
 * video once the ad SDK has had time to load and expects the counter to reach "1/3". The other
 * clicks before any video is ready and expects no play, no progress and a loaded video afterwards.
 */
using MainLogic;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture f;
        public AdsTests(ServerFixture f) { this.f = f; }
        const string Heroes = "UIRoot/Panel_heroList";
        const string Rows = Heroes + "/ListView/Viewport/Content/ListItem(Clone)";

        void OpenPaladin()
        {
            Player.Click("UIRoot/Panel_lobby/RightButtons/Button_champions");
            // Waits up to five seconds until the row at index 9 exists and the first row shows the
            // chosen sprite, so the list is fully built before a row is picked.
            Assert.True(Player.WaitUntil(() => Player.Exists(Rows + "[9]") && Scene.Sprite(Rows + "[0]/choose_bg") == "unlocked_chosen", 5));
            Player.Click(Rows + "[3]/choose_bg");
            Player.Wait(0.5f);
            Assert.Equal("0/3", Scene.Text(Heroes + "/ChooseUI/Button_adsprogress/Text_progress"));
        }

        [Fact]
        public void AWatchedVideoAddsToTheHerosAdsProgressOnTheServer()
        {
            Online.ReturningPlayer(f, "ads-hero");
            Player.Wait(3);                                    // the SDK loads its first video
            OpenPaladin();
            Player.Click(Heroes + "/ChooseUI/Button_adsprogress");
            Assert.Contains(Player.Log, l => l.Contains("onRewardedVideoAdPlayStart"));
            // Right after playback starts the counter has not moved; the reward only shows later.
            Assert.Equal("0/3", Scene.Text(Heroes + "/ChooseUI/Button_adsprogress/Text_progress"));
            // Within six seconds the counter goes up by one, and the log must then hold the reward
            // callback.
            Assert.True(Player.WaitUntil(() => Scene.Text(Heroes + "/ChooseUI/Button_adsprogress/Text_progress") == "1/3", 6));
            Assert.Contains(Player.Log, l => l.Contains("onReward-----"));
        }

        [Fact]
        public void PlayingBeforeAVideoHasLoadedOnlyStartsLoadingAndGivesNothing()
        {
            Online.ReturningPlayer(f, "ads-early");
            OpenPaladin();
            // No wait comes before OpenPaladin here, so no video is ready when the button is
            // clicked.
            Assert.False(UpArpuAds.Api.UpArpuRewardedVideo.Instance.hasAdReady(AdsTools.mPlacementId_rewardvideo_all));
            Player.Click(Heroes + "/ChooseUI/Button_adsprogress");
            Player.Wait(6);
            Assert.DoesNotContain(Player.Log, l => l.Contains("onRewardedVideoAdPlayStart"));
            Assert.Equal("0/3", Scene.Text(Heroes + "/ChooseUI/Button_adsprogress/Text_progress"));
            // The click found nothing to play and only started loading, so a video is ready now,
            // though nothing was played or counted.
            Assert.True(UpArpuAds.Api.UpArpuRewardedVideo.Instance.hasAdReady(AdsTools.mPlacementId_rewardvideo_all));
        }
    }
}

using StandIn;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void GameLaunchWaitsForTheBundleManagerThenInstantiatesTheLauncher()
        {
            Scene.Start("GameLaunch");
            Assert.False(Player.Exists("GameLaunch(Clone)"));
            Player.Wait(0.5f);
            Assert.True(Player.Exists("AssetBundleManager"));
            Assert.True(Player.Exists("GameLaunch(Clone)"));
        }
    }
}

/*
 * Covers login failures from the login panel. An address where nothing answers must show the
 * hold-on overlay, disable the button, run the automatic retries and end in the connection error
 * box. A port that does not parse must stop the login before any connection starts.
 */
using System.Linq;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        const string Login = "UIRoot/Panel_login";

        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("nosuchhost.invalid")]
        public void LoginToAnAddressWhereNothingAnswersEndsInTheConnectionErrorBox(string host)
        {
            Scene.Start("LobbyScene", pace: 0.05);
            Assert.True(Player.Exists(Login + "/Button_login"));
            Player.Type(Login + "/DebugUI/InputField_serverHost", host);
            Player.Type(Login + "/DebugUI/InputField_serverPort", "1");
            Player.Click(Login + "/Button_login");
            Player.Wait(1);
            Assert.True(Player.Exists("UIRoot/HoldOn"));
            Assert.False(Player.Find(Login + "/Button_login").GetComponent<UnityEngine.UI.Button>().interactable);

            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/MessageBox(Clone)"), 30));
            Assert.Equal("Can't reach the server. Check the network and try again.", Scene.Text("UIRoot/MessageBox(Clone)/Text"));
            // Exactly six log lines with this text are expected, one per automatic retry before
            // giving up.
            Assert.Equal(6, Player.Log.Count(l => l.Contains("尝试自动重连")));
            Player.Click("UIRoot/MessageBox(Clone)/Buttons/Sure");
            Player.Frame();
            Assert.False(Player.Exists("UIRoot/MessageBox(Clone)"));
            Assert.True(Player.Find(Login + "/Button_login").GetComponent<UnityEngine.UI.Button>().interactable);
            // The typed port is saved to PlayerPrefs even though the login failed.
            Assert.Equal("1", UnityEngine.PlayerPrefs.GetInt("ServerPort").ToString());
        }

        [Fact]
        public void APortThatIsNotANumberStopsTheLoginWithoutConnecting()
        {
            Scene.Start("LobbyScene");
            Player.Type(Login + "/DebugUI/InputField_serverPort", "abc");
            Player.Click(Login + "/Button_login");
            Player.Wait(1);
            // The port is parsed before any connect, so the FormatException is logged with no
            // overlay and the button stays usable.
            Assert.Contains(Player.Log, l => l.StartsWith("[Exception] FormatException"));
            Assert.False(Player.Exists("UIRoot/HoldOn"));
            Assert.True(Player.Find(Login + "/Button_login").GetComponent<UnityEngine.UI.Button>().interactable);
        }
    }
}

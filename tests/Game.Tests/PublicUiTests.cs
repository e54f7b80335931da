/*
 * Checks PublicUI's toast and message box in the lobby scene, and DOTween sequences and kill-by-id
 * in GameLaunch. Each check waits a fixed amount of player time and then reads alpha, positions,
 * labels or a callback log.
 */
using System.Collections.Generic;
using DG.Tweening;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PublicUiTests
    {
        [Fact]
        public void AToastFadesInStaysThenHidesAndALaterOneStacksAboveIt()
        {
            Scene.Start("LobbyScene");
            PublicUI.Toast("first");
            var toast = Player.Find("UIRoot/toast(Clone)");
            Assert.Equal("first", toast.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
            Player.Wait(0.6f);
            // After 0.6 s the first toast has faded fully in.
            Assert.Equal(1f, toast.GetComponent<CanvasGroup>().alpha, 2);
            float y = toast.transform.localPosition.y;
            PublicUI.Toast("second");
            Player.Wait(0.3f);
            // A second toast pushes the first one upward.
            Assert.True(toast.transform.localPosition.y > y);
            Player.Wait(1.5f);
            // By 2.4 s the first toast is hidden, not destroyed, since toasts are pooled under
            // UIRoot.
            Assert.False(toast.activeSelf);
        }

        [Fact]
        public void AMessageBoxWithTwoButtonsRunsTheChosenOneAndCloses()
        {
            Scene.Start("LobbyScene");
            var pressed = new List<string>();
            // The two-button form takes a sure action, a cancel action and both labels; clicking
            // Cancel runs only the cancel action and removes the box.
            PublicUI.MsgBox("Leave?", () => pressed.Add("sure"), () => pressed.Add("cancel"), "Yes", "No");
            Assert.Equal("Leave?", Scene.Text("UIRoot/MessageBox(Clone)/Text"));
            Assert.Equal("No", Scene.Text("UIRoot/MessageBox(Clone)/Buttons/Cancel/Text"));
            Player.Click("UIRoot/MessageBox(Clone)/Buttons/Cancel");
            Assert.Equal(new[] { "cancel" }, pressed);
            Assert.False(Player.Exists("UIRoot/MessageBox(Clone)"));
            PublicUI.MsgBox("Only one button");
            // The one-argument form builds no Cancel button.
            Assert.False(Player.Exists("UIRoot/MessageBox(Clone)/Buttons/Cancel"));
        }

        [Fact]
        public void ASequenceRunsItsPartsInOrderWithCallbacksAndKillStopsIt()
        {
            Scene.Start("GameLaunch");
            var log = new List<string>();
            var go = new GameObject("t");
            var seq = DOTween.Sequence();
            // Timeline: a linear move to x = 10 over 0–1 s puts x near 5 at 0.5 s. The 0.5 s
            // interval ends at 1.5 s, where the callback runs, and the scale tween finishes at 2.0
            // s with "done". The log is read at 1.1 s and again at 2.1 s.
            seq.Append(go.transform.DOLocalMoveX(10, 1f).SetEase(Ease.Linear).OnComplete(() => log.Add("moved")));
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() => log.Add("callback"));
            seq.Append(go.transform.DOScale(2f, 0.5f));
            seq.OnComplete(() => log.Add("done"));
            Player.Wait(0.5f);
            Assert.InRange(go.transform.localPosition.x, 4f, 6f);
            Player.Wait(0.6f);
            Assert.Equal(new[] { "moved" }, log);
            Player.Wait(1f);
            Assert.Equal(new[] { "moved", "callback", "done" }, log);
            Assert.Equal(2f, go.transform.localScale.x, 3);

            var tween = go.transform.DOLocalMoveY(5, 1f).SetId("up").OnComplete(() => log.Add("never"));
            Player.Wait(0.3f);
            // Killing by id at 0.3 s freezes y where it is, skips the OnComplete callback and
            // leaves the tween inactive.
            DOTween.Kill("up");
            float y = go.transform.localPosition.y;
            Player.Wait(1f);
            Assert.Equal(y, go.transform.localPosition.y);
            Assert.DoesNotContain("never", log);
            Assert.False(tween.IsActive());
        }
    }
}

/*
 * Drives the ToolsExample scene with taps, drags, clicks and keys, then checks the results. At
 * maps a texture coordinate on a scene quad to a screen point, and Read copies a render texture
 * into a readable texture. The tests cover canvas coverage, the painter's brush UV and PNG save,
 * the billboard following the camera, timed invokes, a task chain, points on an ellipse and an
 * effect's lifetime. Report is the scene's text output that several tests poll.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Painting, drawing and the small components of the ToolsExample scene, driven as the player drives them.</summary>
    public class DrawingTests
    {
        /// <summary>
        /// Read anew on every access, so polling sees the latest text.
        /// </summary>
        static string Report { get { return Player.Find("UIRoot/Report").GetComponent<Text>().text; } }

        // The screen point of a texture coordinate on a quad of the scene.
        static Vector3 At(string quad, float u, float v)
        {
            // The quad is treated as spanning -0.5..0.5 in local x and y; for example, (0.25,
            // 0.75) becomes local (-0.25, 0.25) before the transform to world space and then to
            // the screen.
            return Camera.main.WorldToScreenPoint(Player.Find(quad).transform.TransformPoint(new Vector3(u - 0.5f, v - 0.5f, 0)));
        }

        static Texture2D Read(RenderTexture rt)
        {
            var tex = new Texture2D(rt.width, rt.height);
            // ReadPixels reads from the active render texture, which is reset to null afterwards.
            RenderTexture.active = rt;
            tex.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
            RenderTexture.active = null;
            return tex;
        }

        [Fact]
        public void StrokesOnTheCanvasStampWhereTheyHitAndCoverItTileByTileUntilFinished()
        {
            Scene.Start("ToolsExample");
            var canvas = Player.Find("PaintCanvas").GetComponent<WCanvas>();
            var tap = At("PaintCanvas", 0.25f, 0.75f);
            Player.Tap(tap.x, tap.y);
            var pixels = Read((RenderTexture)canvas.CanvasMaterial.GetTexture("_DrawTex"));
            Assert.Equal(Color.red, pixels.GetPixel(64, 192));
            Assert.NotEqual(Color.red, pixels.GetPixel(64, 64));
            // A single tap adds exactly 1/25 to the coverage.
            Assert.Equal(1f / 25, canvas.GetDrawRate());

            foreach (float v in new[] { 0.1f, 0.3f, 0.5f, 0.7f })
            {
                Vector3 a = At("PaintCanvas", 0.02f, v), b = At("PaintCanvas", 0.98f, v);
                Player.Drag(a.x, a.y, b.x, b.y, 12);
            }
            // 0.8 is 20 of the 25 tiles, with the tapped tile lying inside the v=0.7 row. The
            // fifth row at v=0.9 completes the canvas.
            Assert.Equal(0.8f, canvas.GetDrawRate(), 3);
            Assert.False(canvas.IsFinishDraw());
            Vector3 c = At("PaintCanvas", 0.02f, 0.9f), d = At("PaintCanvas", 0.98f, 0.9f);
            Player.Drag(c.x, c.y, d.x, d.y, 12);
            Assert.True(canvas.IsFinishDraw());
            Assert.EndsWith("coverage 1.00 finished", Report);
        }

        [Fact]
        public void PainterBrushesAtTheUvUnderTheFingerAndSavesItsPictureAsPng()
        {
            string data = Scene.Start("ToolsExample");
            var painter = Player.Find("Painter").GetComponent<Painter>();
            // The brush is a private field, so it is read through reflection.
            var brush = (Brush)typeof(Painter).GetField("brush", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(painter);
            Vector3 a = At("Hair", 0.2f, 0.3f), b = At("Hair", 0.6f, 0.4f);
            Player.Drag(a.x, a.y, b.x, b.y, 4);
            Vector4 uv = brush.brushMatarial.GetVector("_UV");
            // The shader's _UV holds the drag's final point, which shows the brush follows the
            // finger.
            Assert.Equal(0.6f, uv.x, 2);
            Assert.Equal(0.4f, uv.y, 2);

            Player.Execute("key P");
            var file = Path.Combine(data, "persistent", "draw.png");
            var saved = new Texture2D(2, 2);
            Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
            // The saved PNG must decode to exactly the pixels of the painter's draw texture.
            Assert.Equal(Read(painter.drawTexture).GetPixels32(), saved.GetPixels32());
        }

        [Fact]
        public void TheBillboardTurnsWithTheCameraDraggedAround()
        {
            Scene.Start("ToolsExample");
            // A horizontal drag turns the camera; one more frame lets the sign turn to the same
            // forward direction.
            Player.Drag(300, 60, 500, 60);
            Player.Frame();
            Vector3 camera = Camera.main.transform.forward, sign = Player.Find("Sign").transform.forward;
            Assert.True(camera.x < -0.5f);
            Assert.True((camera - sign).magnitude < 1e-4f);
        }

        [Fact]
        public void DelayToInvokeAndTimerFireAtTheirTimes()
        {
            Scene.Start("ToolsExample");
            Player.Click("UIRoot/Jobs/Timers");
            float start = Player.Time;
            Assert.True(Player.WaitUntil(() => Report.Contains("DelayToInvoke fired"), 2));
            // DelayToInvoke is set for about 1 s and the Timer for about 2 s after the click; the
            // windows allow for frame steps.
            Assert.InRange(Player.Time - start, 0.95f, 1.1f);
            Assert.DoesNotContain("Timer fired", Report);
            Assert.True(Player.WaitUntil(() => Report.Contains("Timer fired"), 2));
            Assert.InRange(Player.Time - start, 1.95f, 2.1f);
        }

        [Fact]
        public void ATaskChainRunsEachTaskInTurnAndStopsAtTheFirstThatFails()
        {
            Scene.Start("ToolsExample");
            Player.Click("UIRoot/Jobs/Tasks");
            Player.Wait(0.3f);
            // After 0.3 s only the first task has reported; the second ends the chain, and a
            // second later the third has still not run.
            Assert.Equal("task 1 runs", Report);
            Assert.True(Player.WaitUntil(() => Report.Contains("task chain ended"), 3));
            Assert.Equal("task 1 runs\ntask 2 runs\ntask chain ended", Report);
            Player.Wait(1);
            Assert.DoesNotContain("task 3", Report);
        }

        [Fact]
        public void TheEllipsePointsLieOnItsArcFromTenToOneHundredSeventyDegrees()
        {
            Scene.Start("ToolsExample");
            var ellipse = Player.Find("Ellipse").GetComponent<DrawEllipse>();
            var points = ellipse.GetLocalPoints();
            Assert.Equal(5, points.Count);
            // The points lie on an ellipse with semi-axes 5 on x and 3 on z, to 3 decimals.
            Assert.All(points, p => Assert.Equal(1f, p.x * p.x / 25 + p.z * p.z / 9, 3));
            // The angle is taken on the coordinates normalised by the axes: 10° for the first
            // point and 170° for the last, so 5 points are 40° apart.
            Assert.Equal(10f, Mathf.Atan2(points[0].z / 3, points[0].x / 5) * Mathf.Rad2Deg, 2);
            Assert.Equal(170f, Mathf.Atan2(points[4].z / 3, points[4].x / 5) * Mathf.Rad2Deg, 2);
            // World points are the local points offset by the object's position.
            Assert.Equal(points[2] + Player.Find("Ellipse").transform.position, ellipse.GetPoints()[2]);
        }

        [Fact]
        public void AnEffectPlaysItsSoundOnceAndIsDestroyedWhenItStops()
        {
            Scene.Start("ToolsExample");
            Player.Wait(1);
            // Exactly one success line shows that the sound plays once; the effect is gone by 2.2
            // s.
            Assert.Single(Player.Log, "[Audio] play success");
            Assert.True(Player.Exists("Sparks"));
            Player.Wait(1.2f);
            Assert.False(Player.Exists("Sparks"));
        }
    }
}

using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 9: Mission 2 with its cutscenes and the hallway shootout; the checkpoint arrows. </summary>
    public class MissionTests : GameTest
    {
        /// <summary> The level, loaded from the menu, with mission 2 started by its owner. </summary>
        CharacterInfo Level()
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
            return Player.Info;
        }

        /// <summary> The arrows shown now, in the order they were made. </summary>
        static RectTransform[] Arrows() =>
            Scenes.Canvas.transform.Find("CheckPointArrows").GetComponentsInChildren<RectTransform>()
                  .Where(rt => rt.name.StartsWith("CheckPointArrow(")).ToArray();

        static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.5f) =>
            Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);

        [Fact]
        public void ArrowsSitOverTargetsOnScreenAndAtTheEdgePointingToTheOthers()
        {
            Level();
            Camera cam = FreeLookCam.I.cam;
            Transform c = cam.transform;
            CheckPointArrow.Instance.Clear();
            Transform ahead = new GameObject("Ahead").transform, right = new GameObject("Right").transform, corner = new GameObject("Corner").transform;
            ahead.position = c.position + c.forward * 20f;
            right.position = c.position + c.right * 10f - c.forward;
            corner.position = c.position + (c.right + c.up) * 10f - c.forward;
            CheckPointArrow.Instance.AddTarget(ahead);
            CheckPointArrow.Instance.AddTarget(right);
            CheckPointArrow.Instance.AddTarget(right);
            CheckPointArrow.Instance.AddTarget(corner);
            Input.Frame();
            RectTransform[] shown = Arrows();
            Assert.Equal(4, shown.Length);

            // On screen: over the target (half the arrow's height up), pointing down at it.
            Vector3 screen = cam.WorldToScreenPoint(ahead.position);
            Near(new Vector3(screen.x, screen.y + 20f, 0f), shown[0].position);
            Near(Vector3.down, shown[0].up, 0.01f);
            // Off screen: 500 px from the centre toward the target, kept 50 px inside the edges.
            Near(new Vector3(1140f, 360f, 0f), shown[1].position);
            Near(Vector3.right, shown[1].up, 0.01f);
            Near(new Vector3(640f + 500f * 0.7071f, 670f, 0f), shown[3].position);
            Near(new Vector3(0.7071f, 0.7071f, 0f), shown[3].up, 0.01f);

            // The pause hides them; Remove takes every arrow of a target; Clear takes them all.
            UIPausePanel.I.Active(true);
            Assert.Empty(Arrows());
            UIPausePanel.I.Active(false);
            Assert.Equal(4, Arrows().Length);
            CheckPointArrow.Instance.Remove(right);
            Input.Frame();
            Assert.Equal(new[] { shown[0], shown[3] }, Arrows());
            CheckPointArrow.Instance.Clear();
            Input.Frame();
            Assert.Empty(Arrows());
            Assert.Empty(EngineHost.Errors);
        }
    }
}

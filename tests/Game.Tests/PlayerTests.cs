using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 4: the player in the level and the tutorial. </summary>
    public class PlayerTests : GameTest
    {
        /// <summary> The menu loads the player data, then the level (or the tutorial on a first run). </summary>
        CharacterInfo Level(bool tutorial = false)
        {
            PlayerPrefs.SetInt("Tutorial", tutorial ? 0 : 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(tutorial ? 3 : 2, EngineHost.ActiveScene);
            return Player.Info;
        }

        [Fact]
        public void BothLevelsStartWithThePlayer()
        {
            foreach (bool tutorial in new[] { false, true })
            {
                CharacterInfo player = Level(tutorial);
                Input.Wait(1f);
                Assert.Same(Scenes.PlayerObject, player.gameObject);
                Assert.Empty(EngineHost.Errors);
            }
        }

        [Fact]
        public void TheJoystickWalksAndRunsThePlayerRelativeToTheCamera()
        {
            CharacterInfo player = Level();
            Transform rig = FreeLookCam.I.thisTrans;
            Input.Run("touch 150 0");
            Input.Wait(0.5f);
            Input.Run("touch 0 0");
            float heading = rig.eulerAngles.y;
            Assert.InRange(heading, 10f, 170f);

            Input.Run("stick 0 0.3");
            Input.Wait(1f);
            Assert.Equal(MovementType.Walk, player.MoveControl.Info.TypeMove);
            Assert.Equal(ThirdPC.Walk, player.Anim.GetFloat("Forward"));
            Vector3 start = player.TF.position;
            Input.Run("stick 0 1");
            Input.Wait(1f);
            Assert.Equal(ThirdPC.Run, player.Anim.GetFloat("Forward"));
            Vector3 way = player.TF.position - start;
            Assert.InRange(way.magnitude, 3f, 4.5f);
            Assert.InRange(Vector3.Angle(way, Quaternion.Euler(0f, heading, 0f) * Vector3.forward), 0f, 5f);
            Assert.InRange((rig.position - player.TF.position).magnitude, 0f, 0.5f);

            Input.Run("stick 0 0");
            Input.Wait(0.1f);
            Vector3 stop = player.TF.position;
            Input.Wait(0.5f);
            Assert.Equal(MovementType.Idle, player.MoveControl.Info.TypeMove);
            Assert.Equal(stop, player.TF.position);
            Assert.Empty(EngineHost.Errors);
        }
    }
}

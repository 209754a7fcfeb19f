/*
 * Checks main-menu details outside the match: the scale and position of the current wrestler, the
 * animator and idle blend of the team's second wrestler, and the camera's glide back from the
 * combo view. Each test waits two frames for the menu to build, then reads live components through
 * Live<T>.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuExtrasTests : GameTest
    {

        [Fact]
        public void TheMainMenuShowsTheCurrentPlayerAtTwiceSizeOnItsSpot()
        {
            Frames(2);
            var current = Live<MainMenuCurrentPlayer>();
            Transform wrestler = current.transform.Find("Wrestler0(Clone)");
            // The model is shown at twice its normal scale and placed exactly on the pos marker.
            Assert.Equal(new Vector3(2, 2, 2), wrestler.localScale);
            Assert.Equal(current.pos.position, wrestler.position);
            NoExceptions();
        }

        [Fact]
        public void TheMainMenuShowsTheTeamsSecondWrestlerInAMenuIdle()
        {
            Frames(2);
            GC.SetSelectedPlayer(1, 5);
            UnityEngine.Random.InitState(3); // draws for which the idle picks its second blend
            Launcher.Relaunch();
            Frames(2);
            // The pick 5 is shown as Wrestler4, one below the stored number, under the
            // second-player spot.
            Animator second = GameObject.Find("Sec_Player_Menu/Wrestler4(Clone)").GetComponent<Animator>();
            Assert.Equal("MenuAnimationController", second.runtimeAnimatorController.name);
            Assert.True(second.GetCurrentAnimatorStateInfo(0).IsName("idle"));
            Assert.Equal(1, second.GetFloat("BlendValue"));
            NoExceptions();
        }

        [Fact]
        public void BackFromCombosTheNewMainMenusCameraGlidesFromTheComboViewToItsOwn()
        {
            Frames(2);
            Vector3 view = Live<CameraAdjustments>().transform.position;
            Tap("CombosButton");
            Frames(1);
            Vector3 combo = GameObject.FindGameObjectWithTag("ComboTarget").transform.position;
            Tap("BackButton");
            Frames(1);
            Transform cam = Live<CameraAdjustments>().transform;
            // One frame after Back the camera is still nearer the combo target than its own view.
            // After 60 frames it is within 5 cm of its view.
            Assert.True(Vector3.Distance(cam.position, combo) < Vector3.Distance(cam.position, view));
            Frames(60);
            Assert.True(Vector3.Distance(cam.position, view) < 0.05f);
            NoExceptions();
        }
    }
}

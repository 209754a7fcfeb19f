/*
 * Runs the match scene through the GameTest helpers, moving time on by frames or seconds, tapping
 * buttons and sending host commands, and then checks what the scene's objects hold. Each test ends
 * with NoExceptions after its own checks.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ArenaTests : GameTest
    {
        static Transform At(string path) => GameObject.Find(path).transform;

        [Fact]
        public void TheCrowdPlaysItsClipsTheLightsChangeTheTexturesArePickedAndPropsAndTyresTurn()
        {
            Frames(2);
            // This is set before LoadMatch, so the check below sees the stored 80 come through the
            // load.
            PlayerPrefs.SetFloat("PLAYER_STRENGTH_VALUE", 80);
            LoadMatch();
            Assert.Equal(80, GC.PLAYER_STRENGTH_VALUE);
            string[] moves = { "Take 001", "SimpleMove", "Claping", "Strike", "LeftRightShaking" };
            // For every fan, the animation must loop and exactly one of the five named clips must
            // be partway through, with a time above 0 and below 3 s.
            foreach (Animation fan in Live<AudienceContrler>().GetComponentsInChildren<Animation>())
                Assert.True(fan.wrapMode == WrapMode.Loop && moves.Count(m => fan[m].time > 0 && fan[m].time < 3) == 1, fan.name);
            ChangeEnvironment env = Live<ChangeEnvironment>();
            Assert.Equal((env.ringTextures[env.rndmRing], env.ringBounceTextures[env.rndmRing], env.arenaTextures[env.rndmArena]),
                (env.ringMaterial.mainTexture, env.ringBounceMaterial.mainTexture, env.arenaMaterial.mainTexture));

            Material light = Live<FakeLightsManager>().lightsMaterials[0];
            // Samples the light texture once per second for 12 seconds. The test needs at least
            // two different textures, and every sample must be one of lightsTextures.
            var seen = Enumerable.Range(0, 12).Select(_ => { Seconds(1); return light.mainTexture; }).ToList();
            Assert.True(seen.Distinct().Count() > 1 && seen.All(t => Live<FakeLightsManager>().lightsTextures.Contains(t)));
            Transform wheel = At("PlayerCar/Wheel1");
            float turned = wheel.localEulerAngles.z;
            Seconds(1);
            // Precision 0 rounds both angles to whole degrees first, so 10.4 against 10.6 passes
            // but 10.1 against 10.4 fails. The wheel must therefore turn about a degree within the
            // second.
            Assert.NotEqual(turned, wheel.localEulerAngles.z, 0);
            NoExceptions();
        }

        [Fact]
        public void ALandedHitSpawnsHitParticlesOverTheEnemyThatStopAfterTheirTimeAndVanish()
        {
            StartFight();
            Tap("Button_Jab_Cross");
            GameObject Spark() => GameObject.Find("HitEffect1(Clone)");
            // Waits up to 60 frames for the spark clone, stopping as soon as it appears.
            for (int i = 0; i < 60 && Spark() == null; i++) Frames(1);
            Assert.True(GC.enemyLife < 100);
            Assert.Equal(LevelManager.instance.enemy.transform.position.y + 2.5f, Spark().transform.position.y, 3);
            ParticleSystem particles = Spark().GetComponent<ParticleSystem>();
            Assert.True(particles.isPlaying);
            // The particles must stop within 0.35 s, and the object must be gone 0.2 s later, 0.55
            // s after it was found.
            Seconds(0.35f);
            Assert.False(particles.isPlaying);
            Seconds(0.2f);
            Assert.Null(Spark());
            NoExceptions();
        }

        [Fact]
        public void TheFrameRateTextTheComboDistanceTesterAndTheKeyboardTestActionsRunInTheMatch()
        {
            StartFight();
            // The reading matches the fixed 1/60 s frame of the Time stub.
            Assert.Equal("FPS = 60.00", GameObject.Find("FpsText").GetComponent<Text>().text);

            Live<ComboAdjustmentTester>().comboToAttack = 3;
            Tap("TestComboButton");
            Frames(1);
            Assert.Equal(GC.Attacking_Distance_ComboGetup[3], Vector3.Distance(At("Attacker").position, At("Defender").position), 3);
            Assert.True(At("Defender").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Impact"));
            Assert.True(At("Attacker").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack"));
            Tap("ResetComboButton"); // the two wrestlers name each other as opponents
            Assert.Equal((new Vector3(12, 0, -2.5f), new Vector3(12, 0, 2.5f)), (At("Attacker").position, At("Defender").position));

            // The D key is held for two frames to reach the dodge state and then released; a
            // second later the player must be back at idle.
            Commands.Run("key D down");
            Frames(2);
            Animator player = LevelManager.instance.player.GetComponent<Animator>();
            Assert.True(player.GetCurrentAnimatorStateInfo(0).IsName("dodge"));
            Commands.Run("key D up");
            Seconds(1);
            Assert.True(player.GetCurrentAnimatorStateInfo(0).IsName("idle"));
            NoExceptions();
        }
    }
}

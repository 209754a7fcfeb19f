/*
 * Dresses the match arena and adds the in-match developer tools as one step of building the match
 * scene. Blank textures and Standard-shader materials go to ChangeEnvironment and
 * FakeLightsManager, eight fans share one set of legacy clips, a sign turns and a spotlight
 * sweeps. It looks up the objects tagged EntrancePlayers and MyPlayer, so the entrance and the
 * player must already exist when it runs. They do when Match calls it after Fighter and Entrance.
 */
using System.Linq;
using Pixelplacement;
using UnityEngine;
using static Host.Tables;

namespace Host
{
    /// <summary>The match's arena dressing (crowd, lights, textures, turning props and tyres) and the developer tools that run in the match.</summary>
    public static partial class Scenes
    {
        static partial void Arena()
        {
            GameObject arena = Obj("Arena");
            // Makes three blank 512×512 textures per name, numbered from 1: Textures("Ring") gives
            // Ring1, Ring2 and Ring3.
            Texture[] Textures(string name) => Enumerable.Range(1, 3).Select(i => (Texture)new Texture2D(512, 512) { name = name + i }).ToArray();
            // Adds a child with a MeshRenderer and returns the new Standard material, which is the
            // value of the sharedMaterial assignment.
            Material Surface(string name, GameObject parent) =>
                Obj(name, parent).AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = name };
            arena.Add<ChangeEnvironment>(e =>
            {
                e.ringMaterial = Surface("RingFloor", arena); e.ringTextures = Textures("Ring");
                e.ringBounceMaterial = Surface("RingApron", arena); e.ringBounceTextures = Textures("RingBounce");
                e.arenaMaterial = Surface("Stands", arena); e.arenaTextures = Textures("Arena");
            });
            arena.AddComponent<ResetPlayersMaterials>();

            // The crowd: each fan's legacy Animation holds the crowd clips.
            GameObject audience = Obj("Audience", arena);
            audience.AddComponent<AudienceContrler>();
            // Every fan shares this one clip array; the clips are marked legacy because the legacy
            // Animation component plays only legacy clips.
            var clips = new[] { "Take 001", "SimpleMove", "Claping", "Strike", "LeftRightShaking", "LeftShaking", "RightHandShaknig" }
                .Select(n => new AnimationClip { name = n, length = 2, legacy = true }).ToArray();
            for (int i = 0; i < 8; i++)
            {
                GameObject fan = Obj("Fan" + (i + 1), audience);
                // The fans stand one metre apart, from x = -3.5 to 3.5, centred on x = 0 and 9 m
                // out along z.
                fan.transform.position = new Vector3(i - 3.5f, 1, 9);
                fan.AddComponent<Animation>().clips = clips;
            }

            GameObject lights = Obj("Lights", arena);
            lights.Add<FakeLightsManager>(f =>
            {
                f.lightsMaterials = Enumerable.Range(1, 3).Select(i => Surface("Light" + i, lights)).ToArray();
                f.lightsTextures = Textures("LightsGlow");
            });
            GameObject sign = Obj("HangingSign", arena);
            sign.transform.position = new Vector3(0, 8, 0);
            sign.AddComponent<RotateThis>();
            GameObject spot = Obj("Spotlight", arena);
            spot.transform.position = new Vector3(0, 7, -6);
            // The spotlight sweeps its yaw from -30° to 30° at a 40° tilt, looping.
            spot.Add<TweenRotation>(t => { t.From = new Vector3(40, -30, 0); t.To = new Vector3(40, 30, 0); t.loopType = Tween.LoopType.Loop; });

            // The entrance vehicles' wheels turn once the riders set off (EntranceMover.rotateTyreEvent).
            foreach (GameObject vehicle in GameObject.FindWithTag("EntrancePlayers").GetComponentsInChildren<EntranceExtraElements>(true).SelectMany(e => e.extraElements))
                for (int i = 1; i <= 2; i++) Obj("Wheel" + i, vehicle).AddComponent<RotateTires>();

            // Developer tools: the frame rate, keyboard test actions on the player, the combo distance tester.
            GameObject fps = Obj("FPS", ui: true);
            fps.Add<FPSTest>(f => f.fpsText = Label(fps, "FpsText"));
            GameObject.FindWithTag("MyPlayer").AddComponent<PlayerActionsListener>();
            GameObject tester = Obj("ComboTester");
            tester.transform.position = new Vector3(12, 0, 0);
            // Places one tester wrestler z metres along the tester. One at negative z faces +z and
            // the other is turned 180°, so Attacker at -2.5 and Defender at 2.5 face each other.
            ComboAdjustmentTester Wrestler(string name, float z)
            {
                GameObject w = Obj(name, tester);
                w.transform.localPosition = new Vector3(0, 0, z);
                w.transform.localEulerAngles = new Vector3(0, z < 0 ? 0 : 180, 0);
                Animator anim = w.Add<Animator>(a => a.runtimeAnimatorController = Prefabs.Controller("ComboTester"));
                return w.Add<ComboAdjustmentTester>(t => Set(t, "playerAnim", anim));
            }
            ComboAdjustmentTester attacker = Wrestler("Attacker", -2.5f), defender = Wrestler("Defender", 2.5f);
            // Each tester points at the other, so these links can only be set once both exist.
            Set(attacker, "opponent", defender);
            Set(defender, "opponent", attacker);
            // Both buttons call methods on the attacker, not on the defender.
            Button(tester, "TestComboButton", attacker, "Attack");
            Button(tester, "ResetComboButton", attacker, "ResetPos");
        }
    }
}

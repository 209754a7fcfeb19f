using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Tables;
using State = UnityEngine.RuntimeAnimatorController.State;

namespace Host
{
    /// <summary>
    /// The rumble's objects in the match scene: the references the rumble scripts look up by name,
    /// the ramp cut scene each enemy comes down, the rumble-only props and the colliders a rumble
    /// drops. Built in every match, as the scripts switch them by mode themselves.
    /// </summary>
    public static partial class Scenes
    {
        static partial void Rumble()
        {
            GameObject manager = GameObject.FindWithTag("MainPlayer");
            Obj("ForRumbleReferences").Add<RumbleGamePlayReferences>(r => r.rumbleGamePlayObjectSript = manager);

            // The ramp: one group per entrance mode with the enemies' riders, as the entrance has;
            // a fixed camera at the foot of the ramp watches the next enemy come.
            GameObject ramp = Obj("RampCutScene", active: false);
            ramp.transform.position = new Vector3(0, 0, -14);
            var modes = new List<EntranceMover.ModesReferences>();
            foreach (EntranceMover.ModesReferences.Mode mode in Enum.GetValues(typeof(EntranceMover.ModesReferences.Mode)))
            {
                GameObject group = Obj(mode.ToString(), ramp, active: false);
                GameObject playerSide = Obj("Player", group), enemySide = Obj("Enemy", group);
                GameObject ride = mode == EntranceMover.ModesReferences.Mode.Dance ? null : Obj("Enemy" + mode, enemySide).Add<Animator>(null).gameObject;
                if (ride != null) group.Add<EntranceExtraElements>(e => e.extraElements = new[] { ride, ride });
                enemySide.Add<EntranceEnemyInstantiate>(s =>
                {
                    s.enemiesTransforms = Poses(5).Select(p => new EntranceEnemyInstantiate.EnemyTransform { scale = Vector3.one }).ToList();
                    s.Car = s.Bike = s.Skateboard = ride;
                });
                modes.Add(new EntranceMover.ModesReferences { MainObjectOfMode = group, Player = playerSide, Enemy = enemySide, eMode = mode });
            }
            GameObject focus = Obj("RampFocus", ramp, tag: "EntrancePlayerFocus");
            focus.transform.localPosition = new Vector3(0, 1.5f, 6);
            GameObject camera = Obj("RampCamera", ramp);
            camera.AddComponent<EntranceCamera>();
            ramp.Add<EntranceMover>(m =>
            {
                m.isRumbleEnemyObject = true;
                m.modesAndReferences = modes;
                m.player = modes[0].Player; m.enemy = modes[0].Enemy;
                m.entranceAnim = Prefabs.Controller("EntranceController");
            });
            ramp.Add<RumbleCutSceneObjectCamera>(c => { c.cameraRef = camera; c.focusRef = focus; });
            manager.GetComponent<RampRumbleManager>().rampCutScene = ramp;

            // The level-2 countdown shows on its own text.
            GameObject.FindWithTag("HUD").GetComponentInChildren<Counter90Second>().gameObject.AddComponent<UnityEngine.UI.Text>();

            // The enemies' car parked by the ramp (rumble only) and the barrier a rumble takes away.
            GameObject car = Obj("RumbleCar");
            car.transform.position = new Vector3(3, 0, -12);
            car.AddComponent<carForEnemies>();
            GameObject barrier = Obj("RampBarrier");
            barrier.transform.position = new Vector3(0, 0, -8);
            barrier.AddComponent<BoxCollider>();
            barrier.AddComponent<RumbleGamePlayEnablerCollider>();

            // The rumble's ring-side fighters (the SecondaryEnemy copies) keep the wrestler model's
            // own controller: its demo-fight and fall states, each entered by its trigger; the idle and
            // the fall repeat until the next trigger.
            State T(string name, float length, bool hold = false, params AnimationEvent[] events) =>
                new State { name = name, condition = name, length = length, fromAnyState = true, next = hold ? name : null, events = events };
            var sound = new AnimationEvent { time = 0.3f, functionName = "soundEffects" };
            Prefabs.Controller("WrestlerDefault").states = new[]
            {
                new State { name = "idle", length = 2, loop = true },
                T("dummyIdle2", 2, true), T("DummyFall", 2, true),
                T("dummyPlayerAttack1", 1, false, sound), T("dummyPlayerAttack2", 1), T("dummyPlayerAttack3", 1, false, sound),
                T("dummyEnemyImpact1", 1), T("dummyEnemyImpact2", 1), T("dummyEnemyImpact3", 1),
            };
        }
    }
}

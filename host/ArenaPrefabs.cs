using System.Linq;
using UnityEngine;
using static Host.Tables;

namespace Host
{
    public static partial class Prefabs
    {
        static partial void ArenaPrefabs();

        /// <summary>
        /// The hit particles (PrefabsContainer.HitEffects, substituteEffect, cashEffect): each stops
        /// emitting after its time and removes itself; the fighters' impact clips spawn the hit ones.
        /// The combo distance tester's controller.
        /// </summary>
        static partial void ArenaPrefabs()
        {
            GameObject Effect(string name, bool randomDir) => Prefab(name, e =>
            {
                e.AddComponent<ParticleSystem>();
                if (randomDir) e.AddComponent<CFX_Demo_RandomDir>();
                e.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 0.3f;
                e.AddComponent<DestroyPartical>();
            }, false);
            for (int i = 0; i < 2; i++) made["HitEffect" + i] = Effect("HitEffect" + i, true);
            made["substituteEffect"] = Effect("substituteEffect", false);
            made["cashEffect"] = Effect("cashEffect", false);
            // The impact clip's event on both fighters: punchEffects with the effect's index.
            foreach (string fight in new[] { "PlayerFight", "EnemyFight" })
            {
                RuntimeAnimatorController.State impact = controllers[fight].states.First(s => s.name == "impact");
                impact.events = impact.events.Append(new AnimationEvent { time = 0.1f, functionName = "punchEffects", intParameter = 1 }).ToArray();
            }
            Table("ComboTester", S("idle", null, 2, true), S("Attack", "Attack", 1), S("Impact", "Impact", 1));
        }
    }
}

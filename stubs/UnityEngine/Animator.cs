// Stand-in for UnityEngine.Animator and StateMachineBehaviour. No clip plays: the Animator keeps
// its parameters and runs the controller table that the host gives
// (RuntimeAnimatorController.states): a state is entered when its condition holds, its behaviours get OnStateEnter, OnStateUpdate each frame with normalizedTime
// rising over the state's length, and OnStateExit; then the next (or default) state comes back.
// A clip event listed in the table is sent by name at its time, as the clip would, and a state's
// root motion (the table's motion, in the object's own axes) moves the object each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Motion : Object { }
    public class AnimationClip : Motion
    {
        public float length = 1f;
        public bool legacy;
    }
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
    }
    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
        public float weight;
    }
    public class Avatar : Object { }
    public enum HumanBodyBones { Spine, Head, LeftShoulder, RightShoulder, LeftUpperLeg, RightUpperLeg }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>One state of the controller table.</summary>
        [Serializable]
        public class State
        {
            public string name;
            /// <summary>What enters the state: "p" (bool true or trigger), "p&gt;1", "p&lt;1", "p=2"; joined by '&amp;'.</summary>
            public string condition;
            public float length = 1f;
            /// <summary>A looping state stays until its condition stops holding or another state enters.</summary>
            public bool loop;
            /// <summary>Entered from any state; otherwise only from the default state.</summary>
            public bool fromAnyState;
            /// <summary>The state that follows when this one ends; the default state if null.</summary>
            public string next;
            public Type[] behaviours = new Type[0];
            public AnimationEvent[] events = new AnimationEvent[0];
            /// <summary>The clip's root motion: metres a second along the object's own axes (z forward).</summary>
            public Vector3 motion;
        }
        public State[] states = new State[0];
        public string defaultState;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time, stateLength;
        public bool IsName(string name) => stateName != null && (name == stateName || name == "Base Layer." + stateName);
        public float normalizedTime => stateLength > 0 ? time / stateLength : 0f;
        public float length => stateLength;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;
        public float speed = 1f;
        public bool fireEvents = true;

        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] RuntimeAnimatorController.State current;
        [NonSerialized] float stateTime;
        [NonSerialized] RuntimeAnimatorController built;
        [NonSerialized] Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> behaviours = new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void Rebind()
        {
            floats.Clear(); bools.Clear(); triggers.Clear();
            current = null; stateTime = 0;
        }

        AnimatorStateInfo Info(RuntimeAnimatorController.State s) => s == null ? default :
            new AnimatorStateInfo { stateName = s.name, time = stateTime, stateLength = s.length };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => Info(current);
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => current == null ? new AnimatorClipInfo[0]
            : new[] { new AnimatorClipInfo { clip = new AnimationClip { name = current.name, length = current.length }, weight = 1 } };

        /// <summary>A bone of the avatar: the child transform named after it, made blank if the model has none.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            if (avatar == null) return null;
            Transform found = GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name.EndsWith(bone.ToString()));
            if (found != null) return found;
            var b = new GameObject(bone.ToString());
            b.transform.SetParent(transform, false);
            return b.transform;
        }

        internal void OnEnableInternal() { current = null; stateTime = 0; }

        void EnsureBuilt()
        {
            if (built == runtimeAnimatorController) return;
            built = runtimeAnimatorController;
            behaviours = new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();
            current = null;
            if (built == null) return;
            foreach (var s in built.states)
                behaviours[s] = s.behaviours.Select(t => (StateMachineBehaviour)ScriptableObject.CreateInstance(t)).ToArray();
        }

        bool Holds(string condition)
        {
            if (string.IsNullOrEmpty(condition)) return false;
            foreach (string part in condition.Split('&'))
            {
                int op = part.IndexOfAny(new[] { '>', '<', '=' });
                if (op < 0) { if (!GetBool(part) && !triggers.Contains(part)) return false; continue; }
                float v = GetFloat(part.Substring(0, op)), limit = float.Parse(part.Substring(op + 1), CultureInfo.InvariantCulture);
                bool ok = part[op] == '>' ? v > limit : part[op] == '<' ? v < limit : Math.Abs(v - limit) < 1e-4f;
                if (!ok) return false;
            }
            return true;
        }

        void Enter(RuntimeAnimatorController.State s)
        {
            if (current != null)
                foreach (var b in behaviours[current]) Guard(() => b.OnStateExit(this, Info(current), 0));
            current = s;
            stateTime = 0;
            if (s == null) return;
            if (s.condition != null)
                foreach (string part in s.condition.Split('&')) triggers.Remove(part);
            foreach (var b in behaviours[s]) Guard(() => b.OnStateEnter(this, Info(s), 0));
        }

        static void Guard(Action a) { try { a(); } catch (Exception e) { Engine.LogException(e); } }

        RuntimeAnimatorController.State Find(string name) => built.states.FirstOrDefault(s => s.name == name);

        internal void Tick(float dt)
        {
            EnsureBuilt();
            if (built == null || go == null) return;
            RuntimeAnimatorController.State def = Find(built.defaultState) ?? built.states.FirstOrDefault();
            if (current == null) Enter(def);
            else
            {
                var next = built.states.FirstOrDefault(s => s != current && (s.fromAnyState || current == def) && Holds(s.condition));
                if (next != null) Enter(next);
                else if (current != def && current.loop && current.condition != null && !Holds(current.condition)) Enter(def);
            }
            if (current == null) return;
            var state = current;
            float before = stateTime;
            stateTime += dt * speed;
            foreach (AnimationEvent e in state.events)
                if (fireEvents && e.time > before && e.time <= stateTime || (state.loop && e.time <= (stateTime % state.length) && e.time > (before % state.length) && stateTime > state.length))
                    SendEvent(e);
            if (current != state) return;
            if (state.motion != Vector3.zero)
            {
                Vector3 step = transform.TransformDirection(state.motion) * dt * speed;
                CharacterController cc = GetComponent<CharacterController>();
                if (cc != null && cc.enabled) cc.Move(step); else transform.position += step;
            }
            foreach (var b in behaviours[state]) Guard(() => b.OnStateUpdate(this, Info(state), 0));
            if (current == state && !state.loop && stateTime >= state.length)
                Enter(Find(state.next) ?? def);
        }

        // The event's parameter of the type the receiving method takes, as the engine passes it.
        void SendEvent(AnimationEvent e)
        {
            bool found = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                var m = mb.GetType().GetMethod(e.functionName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (m == null || m.GetParameters().Length > 1) continue;
                found = true;
                Type p = m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
                object arg = p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter : p == typeof(string) ? (object)e.stringParameter : p == typeof(AnimationEvent) ? e : null;
                Guard(() => m.Invoke(mb, p == null ? null : new[] { arg }));
            }
            if (!found) Debug.LogError($"AnimationEvent '{e.functionName}' on animation '{current?.name}' has no receiver!");
        }
    }
}

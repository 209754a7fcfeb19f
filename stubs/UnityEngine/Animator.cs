// Stand-in for UnityEngine.Animator and StateMachineBehaviour. No clip plays and there is no root
// motion: the Animator keeps its parameters and runs the controller table that the host gives
// (RuntimeAnimatorController.states): a state is entered when its condition holds (or by
// Play/CrossFade), its behaviours get OnStateEnter, OnStateUpdate each frame with normalizedTime
// rising over the state's length, and OnStateExit; then the next (or default) state comes back.
// A clip event listed in the table is sent by name at its time, as the clip would.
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
        public AnimationEvent[] events = new AnimationEvent[0];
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
    public class Avatar : Object { public bool isHuman = true; public bool isValid = true; }
    public enum HumanBodyBones { Hips, Spine, Chest, Neck, Head, LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftHand, RightHand, LeftFoot, RightFoot, LeftUpperLeg, RightUpperLeg }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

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
        }
        public State[] states = new State[0];
        public string defaultState;
        public AnimationClip[] animationClips => states.Select(s => new AnimationClip { name = s.name, length = s.length }).ToArray();
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        RuntimeAnimatorController m_Base;
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Base;
            set { m_Base = value; states = value?.states ?? new State[0]; defaultState = value?.defaultState; }
        }
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public AnimationClip this[string name] { get => overrides.TryGetValue(name, out var c) ? c : null; set => overrides[name] = value; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time, stateLength, stateSpeed;
        internal bool looping;
        public bool IsName(string name) => stateName != null && (name == stateName || name == "Base Layer." + stateName);
        public bool IsTag(string tag) => false;
        public float normalizedTime => stateLength > 0 ? time / stateLength : 0f;
        public float length => stateLength;
        public float speed => stateSpeed;
        public bool loop => looping;
        public int shortNameHash => Animator.StringToHash(stateName ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + stateName);
        public int nameHash => fullPathHash;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;
        public bool applyRootMotion;
        public float speed = 1f;
        public AnimatorCullingMode cullingMode;
        public bool fireEvents = true;

        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] RuntimeAnimatorController.State current;
        [NonSerialized] float stateTime;
        [NonSerialized] string pendingPlay;
        [NonSerialized] RuntimeAnimatorController built;
        [NonSerialized] Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> behaviours = new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();

        public static int StringToHash(string name) => name.GetHashCode();
        public bool isInitialized => runtimeAnimatorController != null;
        public bool isHuman => avatar != null && avatar.isHuman;
        public int layerCount => 1;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => floats[name] = value;
        public int GetInteger(string name) => (int)GetFloat(name);
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetLayerWeight(int layer, float weight) { }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => pendingPlay = stateName;
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => pendingPlay = stateName;
        public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1) => pendingPlay = stateName;
        public void Rebind()
        {
            floats.Clear(); bools.Clear(); triggers.Clear();
            current = null; stateTime = 0; pendingPlay = null;
        }
        public void Update(float deltaTime) => Tick(deltaTime);
        public bool IsInTransition(int layer) => false;

        AnimatorStateInfo Info(RuntimeAnimatorController.State s) => s == null ? default :
            new AnimatorStateInfo { stateName = s.name, time = stateTime, stateLength = s.length, stateSpeed = speed, looping = s.loop };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => Info(current);
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;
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

        public T GetBehaviour<T>() where T : StateMachineBehaviour => GetBehaviours<T>().FirstOrDefault();
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { EnsureBuilt(); return behaviours.Values.SelectMany(b => b).OfType<T>().ToArray(); }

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
            if (pendingPlay != null)
            {
                var target = Find(pendingPlay);
                pendingPlay = null;
                if (target != null) Enter(target);
            }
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

// Stand-in for Unity's Animator (with a controller the scene builds: states, each with its
// StateMachineBehaviours and a condition on the parameters), legacy Animation, and the navigation
// agent of Unity 5 (walks straight to its destination).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    /// <summary>The animator calls these overrides, as Unity does; a method of another form is not called.</summary>
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Stands in for the controller asset: each frame the animator goes to the first state
    /// whose condition holds. A state with reenterOn is entered again when that parameter is set
    /// while the state holds (a transition to itself).</summary>
    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string name, reenterOn;
            public Func<Animator, bool> condition;
            public Type[] behaviours;
        }
        public readonly List<State> states = new List<State>();
        public RuntimeAnimatorController AddState(string name, Func<Animator, bool> condition, params Type[] behaviours)
        {
            states.Add(new State { name = name, condition = condition, behaviours = behaviours });
            return this;
        }
        public RuntimeAnimatorController ReenterOn(string parameter) { states[states.Count - 1].reenterOn = parameter; return this; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> setSinceTick = new HashSet<string>();
        Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> behaviours;
        RuntimeAnimatorController.State current;
        string forced;

        public string currentStateName => current?.name;

        Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> Behaviours =>
            behaviours ??= runtimeAnimatorController?.states.ToDictionary(s => s, s => s.behaviours.Select(ScriptableObject.CreateInstance).Cast<StateMachineBehaviour>().ToArray())
                ?? new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();

        /// <summary>This animator's own instance of the behaviour, as Unity gives each animator one.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour => Behaviours.Values.SelectMany(b => b).OfType<T>().FirstOrDefault();

        void SetParam(string name, object v) { parameters[name] = v; setSinceTick.Add(name); }
        public void SetInteger(string name, int value) => SetParam(name, value);
        public void SetFloat(string name, float value) => SetParam(name, value);
        public void SetBool(string name, bool value) => SetParam(name, value);
        public void SetTrigger(string name) => SetParam(name, true);
        public void ResetTrigger(string name) => SetParam(name, false);
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void Play(string stateName) => forced = stateName;

        internal void Tick()
        {
            var map = Behaviours;
            if (map.Count == 0) return;
            var target = forced != null ? map.Keys.FirstOrDefault(s => s.name == forced) : null;
            forced = null;
            target ??= map.Keys.FirstOrDefault(s => s.condition == null || s.condition(this)) ?? current ?? map.Keys.First();
            bool reenter = target == current && target.reenterOn != null && setSinceTick.Contains(target.reenterOn);
            setSinceTick.Clear();
            if (target != current || reenter)
            {
                if (current != null) foreach (var b in map[current]) Call(() => b.OnStateExit(this, default, 0));
                current = target;
                foreach (var b in map[current]) Call(() => b.OnStateEnter(this, default, 0));
            }
            if (!destroyed) foreach (var b in map[current]) Call(() => b.OnStateUpdate(this, default, 0));
        }

        // An exception in a behaviour is logged and the frame goes on, as in Unity.
        static void Call(Action callback)
        {
            try { callback(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float length => clip.length;
    }

    /// <summary>Legacy animation: clip states by name; CrossFade and Play make one the playing clip.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s))
                {
                    var clip = clips.FirstOrDefault(c => c != null && c.name == name);
                    if (clip == null) return null;
                    states[name] = s = new AnimationState { name = name, clip = clip };
                }
                return s;
            }
        }
        public void AddClip(AnimationClip clip, string newName) { clip.name = newName; clips = clips.Append(clip).ToArray(); }
        public void CrossFade(string animation) { if (this[animation] != null) playing = animation; }
        public bool Play(string animation) { CrossFade(animation); return this[animation] != null; }
    }

    /// <summary>Walks its transform straight toward the destination at its speed unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool autoBraking = true;
        public bool isStopped;
        public bool hasPath { get; private set; }
        Vector3 target;

        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
        public bool SetDestination(Vector3 position) { target = position; hasPath = true; return true; }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;
        /// <summary>Paths are straight lines, computed at once.</summary>
        public bool pathPending => false;
        public float remainingDistance => hasPath ? Flat(target - transform.position).magnitude : 0f;
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        internal void Tick()
        {
            if (!hasPath || isStopped || !isActiveAndEnabled) return;
            var d = Flat(target - transform.position);
            float step = speed * Time.deltaTime, dist = d.magnitude;
            if (dist < 1e-4f) return;
            transform.position += dist <= step ? d : d / dist * step;
            transform.rotation = Quaternion.LookRotation(d);
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

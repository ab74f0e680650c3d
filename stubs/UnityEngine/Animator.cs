/*
 * Stand-in for the Unity engine's Animator, driven by a small controller the host gives it: bool
 * parameters enter states, a timed state runs to normalizedTime 1 and then follows on (a state
 * chained after it, else the default state), a looping state stays while its parameter is true, a
 * staying state (Death) never leaves. Earlier states in the controller interrupt later ones. Not the engine.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorController
    {
        internal sealed class State
        {
            internal string name, param, after;
            internal float length;
            internal bool loop, stay;
        }

        internal readonly string defaultState;
        internal readonly List<State> states = new List<State>();

        public AnimatorController(string defaultState) { this.defaultState = defaultState; }

        /// <summary>Adds a state entered while param is true; after: entered only when that state ends.</summary>
        public AnimatorController Add(string name, string param, float length, bool loop = false, bool stay = false, string after = null)
        {
            states.Add(new State { name = name, param = param, length = length, loop = loop, stay = stay, after = after });
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        public AnimatorController controller;
        public float speed = 1f;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state;
        float time;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorController.State s = Current;
            return new AnimatorStateInfo(State, s == null || s.length <= 0 ? 0f : time / s.length);
        }

        string State { get { return state ?? controller?.defaultState; } }
        AnimatorController.State Current { get { return controller?.states.Find(s => s.name == State); } }

        internal void Advance(float deltaTime)
        {
            if (controller == null) return;
            time += deltaTime * speed;
            AnimatorController.State current = Current;
            int rank = current == null ? int.MaxValue : controller.states.IndexOf(current);
            bool finished = current != null && !current.loop && !current.stay && time >= current.length;
            if (current != null && current.stay) return;
            for (int i = 0; i < controller.states.Count; i++)
            {
                AnimatorController.State next = controller.states[i];
                if (!GetBool(next.param)) continue;
                bool enter = next.after != null
                    ? next.after == State && finished
                    : next != current ? finished || i < rank || current.loop : finished;
                if (enter) { Enter(next.name); return; }
            }
            if (finished || (current != null && current.loop && !GetBool(current.param))) Enter(controller.defaultState);
        }

        void Enter(string name) { state = name; time = 0f; }
    }
}

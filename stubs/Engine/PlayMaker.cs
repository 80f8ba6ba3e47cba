// Stand-in for PlayMaker, written for this project from what the game's scripts in src/ call.
// States hold actions, events follow transitions; variables are plain named values.
// Host-side API for the example and the tests: FsmVariables.AddVariable, PlayMakerFSM.AddState,
// PlayMakerFSM.AddTransition, PlayMakerFSM.ActiveStateName.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    static readonly List<PlayMakerFSM> all = new List<PlayMakerFSM>();

    static PlayMakerFSM()
    {
        EngineHost.OnReset += () => all.Clear();
    }

    Fsm fsm;

    public PlayMakerFSM()
    {
        fsm = new Fsm(this);
        all.Add(this);
    }

    public Fsm Fsm => fsm;
    public FsmVariables FsmVariables => fsm.Variables;
    public string FsmName { get => fsm.Name; set => fsm.Name = value; }
    public string ActiveStateName => fsm.ActiveStateName;

    /// <summary>Host side: adds a state; the first state added is the start state.</summary>
    public void AddState(string name, params FsmStateAction[] actions) => fsm.AddState(name, actions);

    /// <summary>Host side: fromState null makes a global transition.</summary>
    public void AddTransition(string fromState, string eventName, string toState) => fsm.AddTransition(fromState, eventName, toState);

    public void SendEvent(string eventName) => fsm.Event(eventName);

    public void SetState(string stateName) => fsm.SetState(stateName);

    /// <summary>Sends the event to every live, active and enabled FSM.</summary>
    public static void BroadcastEvent(string eventName)
    {
        all.RemoveAll(f => f == null);
        foreach (PlayMakerFSM f in all.ToArray())
        {
            if (f != null && f.isActiveAndEnabled && f.gameObject.InScene)
                f.SendEvent(eventName);
        }
    }

    void Start() => fsm.Start();

    void Update() => fsm.Update();

    internal override void OnCopied()
    {
        base.OnCopied();
        fsm = fsm.CopyFor(this);
        all.Add(this);
    }
}

public class PlayMakerGlobals
{
    static PlayMakerGlobals instance;

    static PlayMakerGlobals()
    {
        EngineHost.OnReset += () => instance = null;
    }

    public static PlayMakerGlobals Instance => instance ??= new PlayMakerGlobals();

    public FsmVariables Variables { get; } = new FsmVariables();
}

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        class State
        {
            public string Name;
            public FsmStateAction[] Actions;
        }

        readonly PlayMakerFSM owner;
        List<State> states = new List<State>();
        List<(string from, string ev, string to)> transitions = new List<(string, string, string)>();
        State active;

        internal Fsm(PlayMakerFSM owner) { this.owner = owner; }

        public string Name { get; set; } = "FSM";
        public FsmVariables Variables { get; private set; } = new FsmVariables();
        public string ActiveStateName => active?.Name;
        public GameObject GameObject => owner.gameObject;

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner)
                return owner.gameObject;
            return ownerDefault.GameObject?.Value;
        }

        public void Event(FsmEvent fsmEvent) => Event(fsmEvent.Name);

        internal void AddState(string name, FsmStateAction[] actions)
        {
            states.Add(new State { Name = name, Actions = actions });
        }

        internal void AddTransition(string from, string ev, string to) => transitions.Add((from, ev, to));

        internal void Start()
        {
            if (active == null && states.Count > 0)
                Enter(states[0]);
        }

        internal void Event(string eventName)
        {
            string to = null;
            if (active != null)
                to = transitions.Find(t => t.from == active.Name && t.ev == eventName).to;
            to ??= transitions.Find(t => t.from == null && t.ev == eventName).to;
            if (to != null)
                SetState(to);
        }

        internal void SetState(string name)
        {
            State next = states.Find(s => s.Name == name);
            if (next != null)
                Enter(next);
        }

        void Enter(State next)
        {
            if (active != null)
            {
                foreach (FsmStateAction a in active.Actions)
                    a.OnExit();
            }
            active = next;
            foreach (FsmStateAction a in next.Actions)
            {
                a.Fsm = this;
                a.Owner = owner.gameObject;
                a.Finished = false;
            }
            foreach (FsmStateAction a in next.Actions)
            {
                if (!a.awoken)
                {
                    a.awoken = true;
                    a.Awake();
                }
                a.OnEnter();
                if (active != next)
                    return;
            }
            SendFinishedIfDone(next);
        }

        internal void Update()
        {
            State state = active;
            if (state == null)
                return;
            foreach (FsmStateAction a in state.Actions)
            {
                if (a.Finished)
                    continue;
                a.OnUpdate();
                if (active != state)
                    return;
            }
            SendFinishedIfDone(state);
        }

        void SendFinishedIfDone(State state)
        {
            if (active == state && Array.TrueForAll(state.Actions, a => a.Finished))
                Event("FINISHED");
        }

        /// <summary>The copy an instantiated FSM gets: its own variables and actions, not started.</summary>
        internal Fsm CopyFor(PlayMakerFSM newOwner)
        {
            Fsm copy = new Fsm(newOwner) { Name = Name, Variables = Variables.Copy() };
            foreach (State s in states)
                copy.states.Add(new State { Name = s.Name, Actions = Array.ConvertAll(s.Actions, a => a.Copy()) });
            copy.transitions.AddRange(transitions);
            return copy;
        }
    }

    public class FsmVariables
    {
        readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

        /// <summary>Host side: adds (or replaces) a variable under its Name.</summary>
        public void AddVariable(NamedVariable variable) => variables[variable.Name] = variable;

        public NamedVariable GetVariable(string name) => variables.TryGetValue(name, out NamedVariable v) ? v : null;

        public FsmGameObject GetFsmGameObject(string name) => GetVariable(name) as FsmGameObject;

        public FsmArray GetFsmArray(string name) => GetVariable(name) as FsmArray;

        internal FsmVariables Copy()
        {
            FsmVariables copy = new FsmVariables();
            foreach (KeyValuePair<string, NamedVariable> kv in variables)
                copy.variables[kv.Key] = kv.Value.Copy();
            return copy;
        }
    }

    public abstract class NamedVariable
    {
        protected NamedVariable() { }
        protected NamedVariable(string name) { Name = name; }

        public string Name { get; set; }
        public bool UseVariable { get; set; }
        /// <summary>Set to use a variable, but none is named.</summary>
        public bool IsNone => UseVariable && string.IsNullOrEmpty(Name);

        internal virtual NamedVariable Copy() => (NamedVariable)MemberwiseClone();
    }

    public abstract class FsmValue<T> : NamedVariable
    {
        protected FsmValue() { }
        protected FsmValue(string name) : base(name) { }

        public T Value { get; set; }

        public override string ToString() => Value?.ToString() ?? "";
    }

    public class FsmInt : FsmValue<int>
    {
        public FsmInt() { }
        public FsmInt(string name) : base(name) { }
    }

    public class FsmFloat : FsmValue<float>
    {
        public FsmFloat() { }
        public FsmFloat(string name) : base(name) { }
    }

    public class FsmString : FsmValue<string>
    {
        public FsmString() { }
        public FsmString(string name) : base(name) { }
    }

    public class FsmBool : FsmValue<bool>
    {
        public FsmBool() { }
        public FsmBool(string name) : base(name) { }

        public static implicit operator FsmBool(bool value) => new FsmBool { Value = value };
    }

    public class FsmGameObject : FsmValue<GameObject>
    {
        public FsmGameObject() { }
        public FsmGameObject(string name) : base(name) { }
    }

    public class FsmObject : FsmValue<UnityEngine.Object>
    {
        public FsmObject() { }
        public FsmObject(string name) : base(name) { }
    }

    public class FsmColor : FsmValue<Color>
    {
        public FsmColor() { }
        public FsmColor(string name) : base(name) { }
    }

    public class FsmArray : NamedVariable
    {
        public FsmArray() { }
        public FsmArray(string name) : base(name) { }

        public object[] Values { get; set; } = new object[0];

        internal override NamedVariable Copy()
        {
            FsmArray copy = (FsmArray)base.Copy();
            copy.Values = (object[])Values?.Clone();
            return copy;
        }
    }

    public class FsmEvent
    {
        public FsmEvent(string name) { Name = name; }

        public string Name { get; }
    }

    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject
    }

    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption { get; set; }
        public FsmGameObject GameObject { get; set; }
    }

    public static class FsmTime
    {
        public static float RealtimeSinceStartup => Time.realtimeSinceStartup;
    }

    public abstract class FsmStateAction
    {
        internal bool awoken;

        public Fsm Fsm { get; internal set; }
        public GameObject Owner { get; internal set; }
        public bool Finished { get; internal set; }

        public virtual void Reset() { }
        public virtual void Awake() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }

        public void Finish() { Finished = true; }

        internal FsmStateAction Copy()
        {
            FsmStateAction copy = (FsmStateAction)MemberwiseClone();
            copy.awoken = false;
            copy.Finished = false;
            return copy;
        }
    }

    public enum ActionCategory
    {
        Animation
    }

    public enum UIHint
    {
        Variable
    }

    /// <summary>
    /// TooltipAttribute discards its text in this stub; PlayMaker's own attribute keeps it for the
    /// editor to show.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }

    /// <summary>
    /// Both constructors ignore the category here, whereas PlayMaker's ActionCategoryAttribute
    /// stores it so the editor can group the action.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
        public ActionCategoryAttribute(ActionCategory category) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute { }

    /// <summary>
    /// The type is dropped in this stub; PlayMaker keeps it so its editor can flag a target that
    /// lacks that component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CheckForComponentAttribute : Attribute { public CheckForComponentAttribute(Type type) { } }

    /// <summary>
    /// The hint is ignored here; PlayMaker stores it for how its editor draws the field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }
}

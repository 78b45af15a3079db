// Stand-in for PlayMaker: the state machine component. Its graphs are made in PlayMaker's editor and
// saved with the scenes and prefabs, so, like the scenes, they are not here: it keeps the FSM's
// variables and the events that the scripts send it, and the host's screen shows the last one. The
// messages that a graph's actions send to the scripts are sent by the host or a test.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    private readonly Fsm fsm = new Fsm();

    public Fsm Fsm { get { return fsm; } }

    public FsmVariables FsmVariables { get { return fsm.Variables; } }
}

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        public readonly FsmVariables Variables = new FsmVariables();

        /// <summary>The last event sent to the machine; null before any.</summary>
        public string LastEvent { get; private set; }

        public void Event(string fsmEventName) { LastEvent = fsmEventName; }
    }

    public class FsmVariables
    {
        private readonly Dictionary<string, FsmBool> bools = new Dictionary<string, FsmBool>();

        public FsmBool GetFsmBool(string name)
        {
            FsmBool value;
            if (!bools.TryGetValue(name, out value)) bools[name] = value = new FsmBool();
            return value;
        }
    }

    public class FsmBool
    {
        public bool Value;
    }
}

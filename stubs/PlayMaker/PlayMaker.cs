// Stand-in for the PlayMaker library: state machines that run an event's actions in order, each until it finishes.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    public abstract class FsmStateAction
    {
        public GameObject Owner { get; internal set; }
        public bool Finished { get; set; }

        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }

        public void Finish() { Finished = true; }
    }

    public class FsmBool
    {
        public bool Value { get; set; }
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmFloat
    {
        public float Value { get; set; }
        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }
}

public class PlayMakerFSM : MonoBehaviour
{
    readonly Dictionary<string, List<FsmStateAction>> events = new Dictionary<string, List<FsmStateAction>>();
    List<FsmStateAction> running;
    int index;
    // Counts SendEvent calls, so a run replaced from inside an action is not advanced by the old one.
    int run;

    public void AddAction(string eventName, FsmStateAction action)
    {
        List<FsmStateAction> actions;
        if (!events.TryGetValue(eventName, out actions))
            events[eventName] = actions = new List<FsmStateAction>();
        actions.Add(action);
    }

    public void SendEvent(string eventName)
    {
        List<FsmStateAction> actions;
        if (!events.TryGetValue(eventName, out actions))
            return;
        run++;
        running = actions;
        index = -1;
        EnterNext();
    }

    // Enters the following actions until one stays unfinished or the list ends.
    void EnterNext()
    {
        int thisRun = run;
        while (++index < running.Count)
        {
            FsmStateAction action = running[index];
            action.Owner = gameObject;
            action.Finished = false;
            action.OnEnter();
            if (run != thisRun || !action.Finished)
                return;
        }
        running = null;
    }

    void Update()
    {
        if (running == null)
            return;
        int thisRun = run;
        FsmStateAction action = running[index];
        action.OnUpdate();
        if (run == thisRun && action.Finished)
            EnterNext();
    }
}

namespace HutongGames.PlayMaker.Actions
{
    // PlayMaker's own Send Event action: sends an event to another state machine and finishes.
    public class SendEvent : FsmStateAction
    {
        public PlayMakerFSM toFsm;
        public string sendEvent;

        public override void OnEnter()
        {
            toFsm.SendEvent(sendEvent);
            Finish();
        }
    }
}

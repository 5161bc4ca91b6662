// Stand-in for the RAIN AI package: a rig whose AI runs a custom action, the action base class, and
// the navigator; only what the game's scripts use.
using System;

namespace RAIN.Core
{
    /// <summary>The rig RAIN puts on an object: its AI runs the named custom action as the behaviour
    /// tree would, one Execute a frame until the action no longer runs; result holds the last one.</summary>
    public class AIRig : UnityEngine.MonoBehaviour
    {
        public string actionName;
        public RAIN.Action.RAINAction.ActionResult result;
        public AI AI = new AI();
        RAIN.Action.RAINAction action;

        void Update()
        {
            if (result != RAIN.Action.RAINAction.ActionResult.RUNNING) return;
            action ??= (RAIN.Action.RAINAction)Activator.CreateInstance(Type.GetType(actionName, true));
            result = AI.Run(action);
        }
    }

    public class AI
    {
        RAIN.Action.RAINAction running;

        /// <summary>One tick of an action: Start when it is not yet running, Execute, and Stop once
        /// the result is no longer RUNNING.</summary>
        public RAIN.Action.RAINAction.ActionResult Run(RAIN.Action.RAINAction action)
        {
            if (running != action) { running = action; action.Start(this); }
            var result = action.Execute(this);
            if (result != RAIN.Action.RAINAction.ActionResult.RUNNING) { action.Stop(this); running = null; }
            return result;
        }
    }
}

namespace RAIN.Action
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RAINActionAttribute : Attribute { }

    public class RAINAction
    {
        public enum ActionResult { RUNNING, SUCCESS, FAILURE }
        public virtual void Start(RAIN.Core.AI ai) { }
        public virtual ActionResult Execute(RAIN.Core.AI ai) => ActionResult.SUCCESS;
        public virtual void Stop(RAIN.Core.AI ai) { }
    }
}

namespace RAIN.Navigation
{
    public class BasicNavigator { }
}

namespace RAIN.Navigation.Graph { }
namespace RAIN.Navigation.NavMesh { }

// Stand-in for the RAIN AI package: an AI that runs custom actions, the action base class, and the
// navigator; only what the game's scripts use.
using System;

namespace RAIN.Core
{
    public class AI
    {
        /// <summary>Runs an action as RAIN's behaviour tree would: Start, Execute until it is no
        /// longer running, then Stop.</summary>
        public RAIN.Action.RAINAction.ActionResult Run(RAIN.Action.RAINAction action)
        {
            action.Start(this);
            var result = RAIN.Action.RAINAction.ActionResult.RUNNING;
            while (result == RAIN.Action.RAINAction.ActionResult.RUNNING) result = action.Execute(this);
            action.Stop(this);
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

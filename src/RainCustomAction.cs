/*
 * RAIN action that adds nothing to the base Start and Stop and reports SUCCESS on every Execute.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Action;

[RAINAction()]
public class RainCustomAction : RAINAction
{
	public RainCustomAction()
	{
	}
	
	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		return RAINAction.ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}

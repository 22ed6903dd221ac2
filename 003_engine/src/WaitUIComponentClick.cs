/*
 * Operation that completes when a TutorialUIComponent click reports the target object given at
 * construction. Clicks on other components are ignored, and the handler stays subscribed from
 * Execute until Result.
 */
using UnityEngine;
using engine.operations;
using engine.unity;

public class WaitUIComponentClick : Operation
{
	private GameObject _target;
	
	
	public WaitUIComponentClick (GameObject target)
	{
		_target = target;
	}
	
	
	protected override void Execute ()
	{
		TutorialUIComponent.Subscribe (TutorialUIComponent.EventType.CLICK, OnUIComponentClick);
	}
	
	
	protected override void Result ()
	{
		TutorialUIComponent.Unsubscribe (TutorialUIComponent.EventType.CLICK, OnUIComponentClick);
	}
	
	
	private void OnUIComponentClick (TutorialUIComponent.EventArgs args)
	{
		if (args.uiComponent == _target) {
			Complete ();
		}
	}
}

/*
 * Operation that completes on the first READY event carrying a non-null component and passes that
 * component to the callback.
 */
using UnityEngine;
using engine.operations;
using engine.unity;

public class WaitUIComponentReady : Operation
{
	private System.Action<GameObject> onUIComponentReady;
	
	
	public WaitUIComponentReady (System.Action<GameObject> callback)
	{
		onUIComponentReady = callback;
		// READY events raised between construction and Execute are caught too. Events with a null
		// component are skipped.
		TutorialUIComponent.Subscribe (TutorialUIComponent.EventType.READY, OnUIComponentReady);
	}


	protected override void Execute ()
	{
		// Already subscribed in constructor
	}
	
	
	protected override void Result ()
	{
		TutorialUIComponent.Unsubscribe (TutorialUIComponent.EventType.READY, OnUIComponentReady);
	}
	
	
	private void OnUIComponentReady (TutorialUIComponent.EventArgs args)
	{
		if (args.uiComponent != null) {
			// Complete runs before the callback is invoked.
			Complete ();
			onUIComponentReady.Invoke (args.uiComponent);
		}
	}
}

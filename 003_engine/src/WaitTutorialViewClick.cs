/*
 * Operation that completes on the next TutorialView click after Execute. Any click counts, and
 * Result removes the handler.
 */
using UnityEngine;
using engine.operations;
using engine.unity;

public class WaitTutorialViewClick : Operation
{
	public WaitTutorialViewClick ()
	{
	}
	
	
	protected override void Execute ()
	{
		TutorialView.Subscribe (TutorialView.EventType.CLICK, OnTutorialVieClick);
	}
	
	
	protected override void Result ()
	{
		TutorialView.Unsubscribe (TutorialView.EventType.CLICK, OnTutorialVieClick);
	}
	
	
	private void OnTutorialVieClick ()
	{
		Complete ();
	}
}

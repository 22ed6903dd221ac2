/*
 * Operation that listens to every MapGamePoint click from Execute until Result, completing only
 * when the clicked point is the target object passed to the constructor.
 */
using UnityEngine;
using engine.operations;

public class WaitMapGamePointClick : Operation
{
	private GameObject _target;
	
	
	public WaitMapGamePointClick (GameObject target)
	{
		_target = target;
	}
	
	
	protected override void Execute ()
	{
		MapGamePoint.Subscribe (MapGamePoint.EventType.CLICK, OnMapGamePointClick);
	}
	
	
	protected override void Result ()
	{
		MapGamePoint.Unsubscribe (MapGamePoint.EventType.CLICK, OnMapGamePointClick);
	}
	
	
	private void OnMapGamePointClick (MapGamePoint.EventArgs args)
	{
		if (args.gamePoint == _target) {
			Complete ();
		}
	}
}

/*
 * Operation that completes on the first REMOVE_ASTRAL_TWIN event after Execute and hides the
 * tutorial view first. Result drops the subscription.
 */
using UnityEngine;
using engine.operations;
using engine.unity;

public class WaitOperationRemoveAstralTwin : Operation
{
	
	public WaitOperationRemoveAstralTwin ()
	{
	}
	
	
	protected override void Execute ()
	{
		AstralTwinController.Subscribe(AstralTwinController.EventType.REMOVE_ASTRAL_TWIN, OnRemoveAstralTwin);
	}
	
	
	protected override void Result ()
	{
		AstralTwinController.Unsubscribe(AstralTwinController.EventType.REMOVE_ASTRAL_TWIN, OnRemoveAstralTwin);
	}
	
	
	private void OnRemoveAstralTwin (AstralTwinController.EventData args)
	{
		// Any removal event completes it, because the event data is not inspected.
		TutorialView.Get.Hide();
		Complete ();
	}
}

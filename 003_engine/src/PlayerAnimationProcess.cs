/*
 * Sets the player figure's run speed to 1 when ProcessSharedData reports Moving and to 0 for any
 * other state. It reacts through a subscription added in Init and removed in Destroy, and Update
 * does nothing.
 */
namespace engine.controllers.movement
{
    /// <summary>
    /// Runs the figure's walk animation while the player moves.
    /// </summary>
    public class PlayerAnimationProcess : BaseProcess
    {
        public override void Init(ProcessSharedData data)
        {
            base.Init(data);
            _data.OnChangeMovingState += OnChangeMovingState;
        }

        public override void Destroy()
        {
            _data.OnChangeMovingState -= OnChangeMovingState;
        }

        public override void Update()
        {
        }

        private void OnChangeMovingState(ProcessSharedData.MovingState state)
        {
            PlayerContentController content = _data.fpController.playerComponents.AnimatorController;
            // Without an animator controller the state change is ignored.
            if (content != null)
                content.SetSpeedRunMoving(state == ProcessSharedData.MovingState.Moving ? 1f : 0f);
        }
    }
}

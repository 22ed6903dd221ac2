using System.Collections.Generic;

namespace engine.integrations
{
    /// <summary>
    /// An outside service (payments, analytics, ads). IntegrationsManager hands it the events it
    /// lists in ProcessingEvents; it reports its results back to the manager's listeners.
    /// </summary>
    public abstract class IIntegration
    {
        public abstract bool Init();

        public abstract HashSet<IntegrationEventType> ProcessingEvents();

        public abstract void OnEvent(IntegrationEvent evnt);

        public virtual void OnApplicationPause(bool isPause)
        {
        }

        protected void SendCallback(IntegrationEvent evnt)
        {
            IntegrationsManager.Get.DispatchCallback(this, evnt);
        }
    }
}

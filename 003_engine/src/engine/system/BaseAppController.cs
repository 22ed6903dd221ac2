/*
 * Abstract application controller whose subclasses implement Init and ReloadApp, can publish
 * themselves through Instance and carry server info in SrvInfo.
 */
namespace engine.system
{
    public abstract class BaseAppController
    {
        #region static

        public static BaseAppController Instance { get; protected set; }
        #endregion

        public engine.network.ServerInfo SrvInfo;


        public abstract void  Init();

        protected BaseAppController()
        {
        }

        public abstract void ReloadApp();
    }
}

/*
 * Gives one device-info object for the whole run. The first Get picks the Android class on Android
 * and the desktop class everywhere else, then keeps returning that instance. Subclasses supply the
 * device values, and the device id falls back to XoredMac unless a subclass overrides
 * UniqueDeviceId.
 */
using UnityEngine;

namespace engine.system
{
    /// <summary>
    /// What the game knows of the device; Get gives the one for the platform it runs on.
    /// </summary>
    public abstract class ISystemInfo
    {
        #region static

        private static ISystemInfo _instance;

        public static ISystemInfo Get
        {
            get
            {
                if (_instance == null)
                {
                    // Every platform other than Android, mobile ones included, gets the desktop
                    // class.
                    if (Application.platform == RuntimePlatform.Android)
                        _instance = new AndroidSystemInfo();
                    else
                        _instance = new DesctopSystemInfo();
                }
                return _instance;
            }
        }

        #endregion

        public abstract bool IsLowDevice { get; }

        public virtual string UniqueDeviceId
        {
            get { return XoredMac; }
        }

        public abstract string Version { get; }
        public abstract string VersionCode { get; }
        public abstract string ModelDeviceName { get; }
        public abstract string DeviceSystemName { get; }
        public abstract string SystemCoutry { get; }
        public abstract string XoredMac { get; }
    }
}

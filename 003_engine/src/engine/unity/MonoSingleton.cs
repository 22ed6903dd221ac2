using UnityEngine;

namespace engine.unity
{
    /// <summary>
    /// A MonoBehaviour with one live instance. An instance that wakes becomes the one Get returns;
    /// without one, Get creates it on a new GameObject. Init runs once, when the instance wakes.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        #region Singletone
        private static T _instance;
        private bool _isInited;

        public static T Get
        {
            get
            {
                // A destroyed instance equals null, so a new one is made after Destroy.
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    _instance.InitOnce();
                }
                return _instance;
            }
        }
        #endregion

        #region Unity
        private void Awake()
        {
            if (_instance == null)
                _instance = (T)this;
            if (_instance == this)
                InitOnce();
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
                _instance = null;
        }

        protected virtual void OnApplicationQuit()
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Does nothing: calling it through Get makes the instance exist.
        /// </summary>
        public void EnsureCreated()
        {
        }
        #endregion

        protected virtual void Init()
        {
        }

        private void InitOnce()
        {
            if (_isInited)
                return;
            _isInited = true;
            Init();
        }
    }
}

using UnityEngine;

namespace engine.unity
{
    /// <summary>
    /// Keeps the active screen and the UI root that screen UIs and windows are loaded under.
    /// </summary>
    public class ScreenController
    {
        #region Singletone
        private ScreenController() { }
        private static ScreenController _instance = null;
        public static ScreenController Get
        {
            get
            {
                return _instance ?? (_instance = new ScreenController());
            }
        }
        #endregion

        #region Fields
        private GameObject _uiRoot;
        private Camera _uiCamera;
        #endregion

        #region Properties
        public BaseGameScreen ActiveScreen { get; private set; }

        /// <summary>
        /// Created on first use and kept across scenes: a "UIRoot" object with NGUI's UIRoot and a
        /// child UI camera.
        /// </summary>
        public GameObject UiRoot
        {
            get
            {
                if (_uiRoot == null)
                    CreateUiRoot();
                return _uiRoot;
            }
        }

        public Camera UiCamera
        {
            get
            {
                if (_uiRoot == null)
                    CreateUiRoot();
                return _uiCamera;
            }
        }

        /// <summary>
        /// UI units per screen pixel.
        /// </summary>
        public float AspectRatio
        {
            get { return (float)UiRoot.GetComponent<UIRoot>().activeHeight / Screen.height; }
        }

        /// <summary>
        /// The screen centre in pixels.
        /// </summary>
        public Vector3 CenterScreen
        {
            get { return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f); }
        }

        /// <summary>
        /// A portrait screen of 16:9 or taller.
        /// </summary>
        public bool IsWideScreen
        {
            get { return (float)Screen.height / Screen.width >= 16f / 9f; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The active screen is released first, then the new one becomes active and is inited.
        /// </summary>
        public void ShowScreen(BaseGameScreen screen)
        {
            BaseGameScreen previous = ActiveScreen;
            ActiveScreen = screen;
            if (previous != null)
            {
                previous.Release();
                previous.IsActive = false;
            }

            // Init may itself switch to another screen; only the screen still active is announced.
            screen.Init();
            if (ActiveScreen == screen)
                BaseGameScreen.Dispatch(screen.ScreenType);
        }

        /// <summary>
        /// Instantiates the prefab from Resources, under the UI root when attachToRoot is set.
        /// </summary>
        public GameObject LoadUI(string prefabName, bool attachToRoot)
        {
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            GameObject ui = (GameObject)Object.Instantiate(prefab);
            ui.name = prefabName;
            if (attachToRoot)
                ui.transform.SetParent(UiRoot.transform, false);
            return ui;
        }
        #endregion

        #region Private methods
        private void CreateUiRoot()
        {
            _uiRoot = new GameObject("UIRoot");
            _uiRoot.AddComponent<UIRoot>();
            Object.DontDestroyOnLoad(_uiRoot);

            GameObject cameraObject = new GameObject("Camera");
            cameraObject.transform.SetParent(_uiRoot.transform, false);
            _uiCamera = cameraObject.AddComponent<Camera>();
            cameraObject.AddComponent<UICamera>();
        }
        #endregion
    }
}

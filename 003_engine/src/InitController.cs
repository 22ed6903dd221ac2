/*
 * Bootstraps the engine from the first scene. The component survives scene loads and turns Unity's
 * per-frame, scene-change, pause, focus and quit callbacks into global engine events. Start runs
 * AppController's Init after every Awake in that scene has finished.
 */
using engine.events;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Boot object of the first scene. Lives across scenes, raises the engine's per-frame and
/// application events, runs the storage coroutines and starts the AppController.
/// </summary>
public class InitController : MonoBehaviour
{
    #region static
    private static InitController _instance;

    public static InitController Get
    {
        get { return _instance; }
    }
    #endregion

    private float _oneSecondTimer;

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // SceneManager.activeSceneChanged is a static event, so OnDestroy must remove this handler
        // again.
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

    private void Start()
    {
        AppController.Get.Init();
    }

    private void Update()
    {
        MainUpdate.GlobalDispatch();

        _oneSecondTimer += Time.deltaTime;
        if (_oneSecondTimer >= 1f)
        {
            // Subtracting keeps the overshoot: at 1.03 s the timer restarts at 0.03, so ticks stay
            // one second apart on average. After a long frame, such as a delta of 2.5 s, the
            // leftover fires one more tick on each following frame.
            _oneSecondTimer -= 1f;
            MainUpdateOneSecond.GlobalDispatch();
        }
    }

    private void OnActiveSceneChanged(Scene previous, Scene next)
    {
        ChangeSceneUnityEvent.GlobalDispatch();
    }

    private void OnApplicationPause(bool pause)
    {
        ApplicationPauseUnityEvent.GlobalDispatch(pause);
    }

    private void OnApplicationFocus(bool focus)
    {
        ApplicationFocusUnityEvent.GlobalDispatch(focus);
    }

    private void OnApplicationQuit()
    {
        ApplicationQuitUnityEvent.GlobalDispatch();
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
        // Only the instance that is still recorded clears the static reference.
        if (_instance == this)
            _instance = null;
    }
}

/*
 * Finishes once the named scene is the active Unity scene. Execute checks this straight away and
 * otherwise subscribes LoadingComplete to the global ChangeSceneUnityEvent, which then re-checks
 * the active scene on each scene change. A null or empty name counts as already done.
 */
using UnityEngine.SceneManagement;
using engine.events;


public sealed class WaitLoadSceneOperation : engine.operations.Operation 
{
    readonly string _sceneName;

    public WaitLoadSceneOperation(string sceneName)
    {
        _sceneName = sceneName;
    }

    protected override void Execute()
    {
        if (string.IsNullOrEmpty(_sceneName))
        {
            Complete();
            return;
        }

        if (SceneManager.GetActiveScene().name == _sceneName)
        {
            Complete();
            return;
        }

        // The Contains guard keeps a second Execute from adding the same handler twice, so it is
        // not called twice per scene change.
        if (!DependSceneEvent<ChangeSceneUnityEvent>.Contains(LoadingComplete))
            DependSceneEvent<ChangeSceneUnityEvent>.GlobalSubscribe(LoadingComplete);
    }

    private void LoadingComplete()
    {
        if (string.IsNullOrEmpty(_sceneName))
        {
            Complete();
            return;
        }

        // A change to some other scene is ignored and the handler stays subscribed for the next
        // change.
        if (SceneManager.GetActiveScene().name != _sceneName)
            return;

        if (DependSceneEvent<ChangeSceneUnityEvent>.Contains(LoadingComplete))
            DependSceneEvent<ChangeSceneUnityEvent>.GlobalUnsubscribe(LoadingComplete);

        Complete();
    }
}

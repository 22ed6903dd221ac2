using engine.events;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace engine.operations
{
    /// <summary>
    /// Loads a scene asynchronously, reports its progress and completes when it is in.
    /// </summary>
    public class LoadLevelOperation : Operation
    {
        private readonly string _sceneName;
        private readonly bool _additive;
        private AsyncOperation _loading;

        public LoadLevelOperation(string sceneName, bool additive)
        {
            _sceneName = sceneName;
            _additive = additive;
        }

        protected override void Execute()
        {
            _loading = SceneManager.LoadSceneAsync(_sceneName, _additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            // Not bound to the scene, since this very load changes it.
            MainUpdate.GlobalSubscribe(Update, false);
        }

        private void Update()
        {
            ProgressDispather.Dispatch(_loading.progress);
            if (!_loading.isDone)
                return;
            MainUpdate.GlobalUnsubscribe(Update);
            Complete();
        }
    }
}

using UnityEngine;

namespace engine.unity
{
    /// <summary>
    /// A window prefab's root component. Load instantiates the prefab from Resources under the UI
    /// root.
    /// </summary>
    public class BaseWindow : MonoBehaviour
    {
        public static BaseWindow Load(string prefabName)
        {
            return Load<BaseWindow>(prefabName);
        }

        public static T Load<T>(string prefabName) where T : BaseWindow
        {
            return ScreenController.Get.LoadUI(prefabName, true).GetComponent<T>();
        }
    }
}

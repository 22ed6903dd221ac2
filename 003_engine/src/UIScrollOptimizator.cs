using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the widgets of the items of a long scroll list enabled only while an item is near the
/// visible part of the list (the UI root's height around the screen centre).
/// </summary>
public class UIScrollOptimizator : MonoBehaviour
{
    public List<Transform> Items = new List<Transform>();

    // How far past the screen's edges, in UI units, an item still counts as visible.
    public float margin = 300f;

    private void LateUpdate()
    {
        var root = engine.unity.ScreenController.Get.UiRoot.transform;
        float halfHeight = root.GetComponent<UIRoot>().activeHeight / 2f + margin;
        for (var i = Items.Count - 1; i >= 0; i--)
        {
            if (Items[i] == null)
            {
                Items.RemoveAt(i);
                continue;
            }
            bool visible = Mathf.Abs(root.InverseTransformPoint(Items[i].position).y) <= halfHeight;
            foreach (var widget in Items[i].GetComponentsInChildren<UIWidget>(true))
                widget.enabled = visible;
        }
    }
}

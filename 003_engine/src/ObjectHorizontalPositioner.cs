using UnityEngine;

/// <summary>
/// Lays objects out in a row centred on this object: each takes its widget's width, followed by
/// its distance to the next one.
/// </summary>
public class ObjectHorizontalPositioner : MonoBehaviour
{
    public GameObject[] objects = new GameObject[0];
    public int[] distance = new int[0];

    private void LateUpdate()
    {
        float total = 0;
        for (var i = 0; i < objects.Length; i++)
            total += Width(objects[i]) + distance[i];

        float x = -total / 2f;
        for (var i = 0; i < objects.Length; i++)
        {
            float width = Width(objects[i]);
            var pos = objects[i].transform.localPosition;
            pos.x = x + width / 2f;
            objects[i].transform.localPosition = pos;
            x += width + distance[i];
        }
    }

    private static float Width(GameObject go)
    {
        var widget = go.GetComponent<UIWidget>();
        return widget != null ? widget.width : 0;
    }
}

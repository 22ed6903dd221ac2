/*
 * Keeps the most recently awakened indicator in a static slot so map code can show, hide or tint
 * its sprite. It starts hidden, and Get is null before any Awake and after that instance is
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// The map's tile-loading mark, on the map UI.
/// </summary>
public class TileLoadIndicator : MonoBehaviour
{
    private static TileLoadIndicator _instance = null;
    public static TileLoadIndicator Get
    {
        get { return _instance; }
    }

    public UISprite indicator;

    private void Awake()
    {
        _instance = this;
        SetIndicatorVisible(false);
    }

    private void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    public void SetIndicatorVisible(bool visible)
    {
        NGUITools.SetActive(indicator.gameObject, visible);
    }

    public void SetIndicatorColor(Color color)
    {
        indicator.color = color;
    }
}

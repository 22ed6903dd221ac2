using UnityEngine;

/// <summary>
/// One line of the debug info: its value and its colour as an NGUI colour tag.
/// </summary>
public class DebugInfoParametre
{
    public string value { get; set; }
    public string strColor;

    public DebugInfoParametre(string value, Color color)
    {
        this.value = value;
        SetColor(color);
    }

    public void SetColor(Color color)
    {
        strColor = string.Format("[{0:X2}{1:X2}{2:X2}]", ToByte(color.r), ToByte(color.g), ToByte(color.b));
    }

    private static int ToByte(float channel)
    {
        return (int)System.Math.Round(Mathf.Clamp01(channel) * 255f);
    }
}

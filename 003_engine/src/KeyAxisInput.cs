namespace engine.input
{
    /// <summary>
    /// The axes of the desktop keyboard and mouse, with the ids of the same axes in KeyInput.
    /// </summary>
    public enum KeyAxisInput
    {
        Horizontal = KeyInput.Horizontal,
        Vertical = KeyInput.Vertical,
        DeltaRotateX = KeyInput.DeltaRotateX,
        DeltaZoomCamera = KeyInput.DeltaZoomCamera
    }
}

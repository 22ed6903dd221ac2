namespace engine.input
{
    /// <summary>
    /// Ids of the virtual axes and buttons that the touch widgets write and the player's processes
    /// read; a widget's key set to None registers nothing.
    /// </summary>
    public enum KeyInput
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        DeltaRotateX = 3,
        DeltaRotateY = 4,
        DeltaZoomCamera = 5
    }
}

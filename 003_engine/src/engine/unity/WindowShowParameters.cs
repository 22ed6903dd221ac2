namespace engine.unity
{
    /// <summary>
    /// The base of the arguments a window is shown with; the window reads them back as ShowParams.
    /// </summary>
    public class WindowShowParameters
    {
    }
}

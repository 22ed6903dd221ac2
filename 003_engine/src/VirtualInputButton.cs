namespace engine.input
{
    /// <summary>
    /// A button that an input widget holds down while pressed.
    /// </summary>
    public class VirtualInputButton
    {
        public VirtualInputButton(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public bool IsPressed { get; private set; }

        public void Pressed()
        {
            IsPressed = true;
        }

        public void Released()
        {
            IsPressed = false;
        }
    }
}

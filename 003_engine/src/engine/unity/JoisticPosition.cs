/*
 * Two values, Left and Right, for where a joystick is placed.
 */
namespace engine.unity
{
    public enum JoisticPosition
    {
        Left,
        Right
    }
}

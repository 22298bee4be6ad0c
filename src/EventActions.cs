namespace Shared
{
    /// <summary>
    /// The steps of a touch.
    /// </summary>
    public enum EventActions
    {
        Down,
        Move,
        Up,
        Cancel
    }
}

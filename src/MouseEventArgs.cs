using System;

namespace Shared
{
    /// <summary>
    /// A point of a touch or a scroll.
    /// </summary>
    public class MouseEventArgs : EventArgs
    {
        public float X;
        public float Y;
    }
}

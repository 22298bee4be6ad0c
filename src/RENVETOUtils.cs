using System;

namespace Shared
{
    public static class RENVETOUtils
    {
        /// <summary>
        /// Writes a debug line to the console.
        /// </summary>
        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }
}

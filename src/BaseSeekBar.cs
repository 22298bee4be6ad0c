namespace Shared
{
    /// <summary>
    /// Base of a slider.
    /// </summary>
    public class BaseSeekBar : View
    {
    }
}

namespace Zalvevex
{
    /// <summary>
    /// Marks a listener that meta entities can hold.
    /// </summary>
    public interface IListener
    {
    }
}

namespace Zalvevex
{
    /// <summary>
    /// Marks a view that UI entities can hold.
    /// </summary>
    public interface IView
    {
    }
}

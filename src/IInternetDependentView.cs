/*
 * Contract for a view hidden or shown through Hide and Show.
 */
namespace Zalvevex
{
    public interface IInternetDependentView
    {
        void Hide();
        void Show();
    }
}

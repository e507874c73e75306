/*
 * Panel view contract that extends IView with Open and Close.
 */
namespace Zalvevex
{
    public interface IPanelView : IView
    {
        void Open();

        void Close();
    }
}

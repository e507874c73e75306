/*
 * Frame view contract that extends IView with a Refresh method.
 */
using Zalvevex.Common.GUI.Panels;

namespace Zalvevex
{
    public interface IFrameView : IView
    {
        void Refresh();
    }
}

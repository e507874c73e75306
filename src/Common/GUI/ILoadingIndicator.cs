/*
 * Loading indicator contract: On and Off switch it, and IsOn reports its state.
 */
namespace Zalvevex.Common.GUI
{
    public interface ILoadingIndicator
    {
        bool IsOn { get; }

        void On();

        void Off();
    }
}

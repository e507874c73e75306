/*
 * Parameterless listener: ShowTrickTimingsIndicatorLChanged carries no value, so receivers must
 * read the state elsewhere.
 */
namespace Zalvevex
{
    public interface IShowTrickTimingsIndicatorListener
    {
        void ShowTrickTimingsIndicatorLChanged();
    }
}

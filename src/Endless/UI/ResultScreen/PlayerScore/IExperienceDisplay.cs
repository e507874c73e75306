/*
 * Display that receives an integer value for its experience element.
 */
namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public interface IExperienceDisplay
    {
        void SetExperienceElement(int value);
    }
}

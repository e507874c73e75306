/*
 * Display that receives an integer coin count for its coins element.
 */
using UnityEngine.UI;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public interface ICoinsGainedInRoundDisplay
    {
        void SetCoinsElement(int value);
    }
}

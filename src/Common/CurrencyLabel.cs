using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Keeps where the last currency change was clicked, the point gained coins fly from.
    /// </summary>
    public static class CurrencyLabel
    {
        public static Transform ClickSource { get; private set; }

        public static void SetClickSource(Transform source)
        {
            ClickSource = source;
        }
    }
}

using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Debug messages of the shared code.
    /// </summary>
    public static class CommonDebug
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}

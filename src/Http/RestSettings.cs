using UnityEngine;

namespace Zalvevex.Http
{
    /// <summary>
    /// Where the game's REST server is; read from Resources/RestSettings.
    /// </summary>
    public class RestSettings : ScriptableObject
    {
        public const string ResourcePath = "RestSettings";

        public string baseUrl;
    }
}

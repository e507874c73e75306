/*
 * Serializable request parameters carrying a market name and a country code.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct AdConfigParams
    {
        public string market;
        public string countryCode;
    }
}

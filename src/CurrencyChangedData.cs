/*
 * Currency change payload: currency kind, gain source, signed delta, resulting value and a UI
 * Transform.
 */
using UnityEngine;

namespace Zalvevex
{
    public struct CurrencyChangedData
    {
        public CurrencyType currencyType;
        public GainSource gainSource;
        public int delta;
        public int newValue;
        public Transform uiSource;
    }
}

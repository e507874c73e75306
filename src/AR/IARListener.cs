/*
 * Interface for objects notified with the new boolean AR state value.
 */
using UnityEngine;

namespace Zalvevex.AR
{
    public interface IARListener
    {
        void ARStateChanged(bool newValue);
    }
}

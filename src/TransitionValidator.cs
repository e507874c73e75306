/*
 * Lets child components veto moving into or out of a trick.
 */
using UnityEngine;

namespace Zalvevex
{
    public abstract class TransitionValidator : MonoBehaviour
    {
        public abstract bool CanTransitionTo(TrickDefinition def);
        public abstract bool CanTransitionFrom(TrickDefinition def);
    }
}

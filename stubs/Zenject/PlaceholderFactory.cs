// Stand-in for Zenject's PlaceholderFactory<T> (Zenject is not served here): Create() asks the provider its BindFactory set up.
using System;

namespace Zenject
{
    public interface IFactory<TValue>
    {
        TValue Create();
    }

    public class PlaceholderFactory<TValue> : IFactory<TValue>
    {
        internal Func<TValue> Provider;

        public virtual TValue Create()
        {
            if (Provider == null)
            {
                throw new ZenjectException("Factory " + GetType() + " was not bound through BindFactory");
            }
            return Provider();
        }
    }
}

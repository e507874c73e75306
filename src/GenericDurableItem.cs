/*
 * A durable item whose id comes from the constructor rather than a subclass.
 */
using UnityEngine;

namespace Zalvevex
{
    public class GenericDurableItem : DurableItem
    {
        string _id;
        public GenericDurableItem(string id) {
            // The id must be set before Initialize, which loads saved ownership keyed by ItemId.
            _id = id;
            Initialize();
        }

        public override string ItemId
        {
            get
            {
                return _id;
            }
        }
    }
}

namespace Zalvevex
{
    /// <summary>
    /// An item paired with a level, for sorting items by level.
    /// </summary>
    public class ItemWithLevel<T1, T2>
    {
        public T1 item;
        public T2 level;

        public ItemWithLevel(T1 item, T2 level)
        {
            this.item = item;
            this.level = level;
        }
    }
}

/*
 * Key paired with an untyped object value; value types stored in it are boxed.
 */
namespace Zalvevex.Common
{
    public struct KeyVal
    {
        public string key;
        public object value;
    }
}

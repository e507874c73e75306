/*
 * Single-method contract for objects driven by an external update call.
 */
namespace Zalvevex.Common
{
    public interface IUpdateable
    {
        void UpdateCallback();
    }
}

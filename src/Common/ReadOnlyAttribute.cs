using System;

namespace Zalvevex.Common
{
    /// <summary>
    /// Marks a serialized field shown but not editable in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : Attribute
    {
    }
}

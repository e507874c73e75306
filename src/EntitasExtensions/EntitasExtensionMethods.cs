using System;
using Entitas;

namespace Zalvevex.EntitasExtensions
{
    /// <summary>
    /// Small helpers over Entitas groups.
    /// </summary>
    public static class EntitasExtensionMethods
    {
        /// <summary>
        /// Run an action for each member of the group
        /// </summary>
        public static void ForEach<TEntity>(this IGroup<TEntity> group, Action<TEntity> func) where TEntity : Entity
        {
            // GetEntities returns a snapshot array, so func may add or remove components without
            // breaking the loop.
            var entities = group.GetEntities();
            foreach (var entity in entities)
            {
                func(entity);
            }
        }
    }
}

using System;
using UnityEngine;

namespace Zalvevex.Common.PropertyDrawers
{
	/// <summary>
	/// Marks a string field that holds the Resources path of an asset of the given type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ResourceAttribute : PropertyAttribute
	{
		public readonly Type resourceType;

		public ResourceAttribute(Type resourceType)
		{
			this.resourceType = resourceType;
		}
	}
}

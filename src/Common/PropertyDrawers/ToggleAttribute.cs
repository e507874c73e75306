using System;
using UnityEngine;

namespace Zalvevex.Common.PropertyDrawers
{
	/// <summary>
	/// Marks a field that is shown in the inspector only while the named bool field is true.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ToggleAttribute : PropertyAttribute
	{
		public readonly string toggleField;

		public ToggleAttribute(string toggleField)
		{
			this.toggleField = toggleField;
		}
	}
}

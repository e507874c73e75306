/*
 * Unique meta time at which the rate-us popup was last shown.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	public class LastRateUsShowDateTime: IComponent {
		public DateTime value;
	}
}

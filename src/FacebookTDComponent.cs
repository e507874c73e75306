/*
 * Meta component carrying Facebook profile JSON and mutual-friends JSON as strings.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Meta]
	public class FacebookTDComponent : IComponent
	{
		public string data;
		public string friends;
	}
}

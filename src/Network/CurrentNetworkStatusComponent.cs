/*
 * Unique meta component holding the latest combined internet, server and team-service status.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Network
{
	[Meta, Unique]
	public class CurrentNetworkStatusComponent : IComponent
	{
		public NetworkStatus status;
	}
}

/*
 * Unique meta component holding the request state of a friends-list update.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.SocialSystems.Facebook
{
	[Meta]
	[Unique]
	public class RequestFriendsListUpdateComponent : IComponent
	{
		public RequestState state;
	}
}

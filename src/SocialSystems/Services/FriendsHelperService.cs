/*
 * Converts friends-list entities into their UserResult values. A null array yields an empty list,
 * and every entity must carry friendsListElement.
 */
using System.Collections.Generic;
using Zenject;
using Entitas;
using Zalvevex.Http;

namespace Zalvevex.SocialSystems.Services
{
	public class FriendsHelperService
	{
		[Inject]
		Contexts _contexts;

		public List<UserResult> EntityToUserResult(MetaEntity[] entities)
		{
			var results = new List<UserResult> (entities != null ? entities.Length : 0);
			if (entities != null)
			{
				foreach(var entity in entities)
				{
					results.Add (entity.friendsListElement.user);
				}
			}
			return results;
		}
	}
}

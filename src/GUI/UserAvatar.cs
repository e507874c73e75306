/*
 * Sets a row's avatar: the placeholder first, then the user's own profile photo when the row is
 * the current user and that photo exists, otherwise the friends manager's avatar for a matching
 * friend.
 */
using Zalvevex.Http;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class UserAvatar : ScrolledListElement<UserPersonalScore>
	{
		[SerializeField] protected Image _avatar;
		
		public override void SetData(UserPersonalScore user, Transform parent)
		{
			base.SetData(user, parent);
			SetAvatar(user);
		}

		private void SetAvatar(UserPersonalScore user)
		{
			_avatar.sprite = Manager<FriendsManager>.Instance.AvatarPlaceholder;
			
			if (Manager<UserManager>.Instance.IsMe(user.UserId) && Manager<UserManager>.Instance.ProfilePhoto != null)
			{
				_avatar.sprite = Manager<UserManager>.Instance.ProfilePhoto;
			}
			else
			{
				// Also reached for the current user when there is no profile photo; if no friend
				// matches, the placeholder stays.
				var friend = Manager<FriendsManager>.Instance.GetFriendFbData(user.UserId);

				if (friend != null)
				{
					_avatar.sprite = Manager<FriendsManager>.Instance.GetAvatarByFbId(friend.FacebookId);
				}
			}
		}
		
	}
}

/*
 * List entry showing one top contributor's score as text and as a slider bar, with a friend's
 * avatar when one is found.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common;
using Zalvevex.Http;
using Zalvevex.GUI;

namespace Zalvevex.GUI
{
	/// <summary>
	/// MaxScore is the slider's upper bound; Score is shown as text and as the slider value.
	/// </summary>
	public class TopContributorsData
	{
		public int Score { get; set; }
		public long UserId { get; set; }
		public int MaxScore { get; set; }
	}

	public class TopContributorsElement : Common.GUI.ScrolledListElement<TopContributorsData>
	{

		[SerializeField]
		protected Image _avatar;
		[SerializeField]
		protected Text _score;
		[SerializeField]
		protected Sprite _placeholder;
		[SerializeField]
		protected Slider _slider;



		public override void SetData(TopContributorsData data, Transform parent)
		{
			base.SetData(data, parent);


			// The placeholder is set first, so a recycled element never keeps an earlier avatar
			// when no friend data is found.
			_avatar.sprite = _placeholder;
			UserResult friend = Manager<FriendsManager>.Instance.GetFriendFbData(data.UserId);
			if (friend != null)
			{
				_avatar.sprite = Manager<FriendsManager>.Instance.GetAvatarByFbId(friend.FacebookId);
			}

			_score.text = data.Score.ToString();
			// The maximum is set before the value, because Slider clamps its value to the current
			// range.
			_slider.maxValue = data.MaxScore;
			_slider.value = data.Score;
		}
	}
}

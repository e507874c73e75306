using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Shows the icon of a team member's rank; ranks without a sprite hide the icon.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class MemberTitleIcon : MonoBehaviour
    {
        // Indexed by the rank's value: Leader 0, Elder 1, Member 2, None 3.
        [SerializeField] protected Sprite[] _rankSprites;

        public void SetIcon(UserRank rank)
        {
            var image = GetComponent<Image>();
            int index = (int)rank;
            var sprite = _rankSprites != null && index < _rankSprites.Length ? _rankSprites[index] : null;
            image.sprite = sprite;
            image.enabled = sprite != null;
        }
    }
}

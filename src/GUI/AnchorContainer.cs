using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Scrolls the shop so that a section's anchor sits at the top of the view.
    /// </summary>
    public class AnchorContainer : MonoBehaviour
    {
        [Serializable]
        public class Anchor
        {
            public ShopSections section;
            public RectTransform target;
        }

        [SerializeField] protected ScrollRect _scrollRect;
        [SerializeField] protected List<Anchor> _anchors;

        public void ScrollTo(ShopSections section)
        {
            // Sections without an anchor leave the scroll where it is.
            var anchor = _anchors.Find(a => a.section == section);
            if (anchor == null)
            {
                return;
            }

            var content = _scrollRect.content;
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, -anchor.target.anchoredPosition.y);
        }
    }
}

/*
 * Shows a row of stars. StarsFrame.Set marks the first starsGained elements as active, shows the
 * rest up to maxStars as inactive, and hides any beyond that. The child StarElement list is
 * gathered on the first Set, with inactive children included, and reused on later calls.
 */
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.Matches.Ui
{
    public class StarElement : Base
    {
       public GameObject _activeStarImage;

       public void SetActive()
       {
            _activeStarImage.SetActive(true);
            Show();
        } 

        public void SetInactive()
        {
            _activeStarImage.SetActive(false);
            Show();
        }
        
        public void SetHidden()
        {
            Hide();
        }

        private void Hide()
        {
            gameObjectCached.SetActive(false);
        }

        private void Show()
        {
            gameObjectCached.SetActive(true);
        }
    }

    public class StarsFrame : MonoBehaviour
    {
        private StarElement[] _starsElements;
        
        
        private void Init()
        {
            if (_starsElements == null)
            {
                // Inactive children are included because hidden stars are deactivated GameObjects
                // and would otherwise be missed. The list is gathered only once, so stars added
                // later are not picked up.
                _starsElements = GetComponentsInChildren<StarElement>(true);
            }
        }
        
        public void Set(int starsGained, int maxStars)
        {
            Init();
            
            int i;
            // Example: with 5 elements, Set(2, 3) activates stars 0 and 1, shows star 2 inactive,
            // and hides 3 and 4. If starsGained is above maxStars, the second loop is skipped.
            // Neither count may exceed the element count, or indexing throws.
            for (i = 0; i < starsGained; i++)
            {
                _starsElements[i].SetActive();
            }
            for (; i < maxStars; i++)
            {
                _starsElements[i].SetInactive();
            }
            for (; i < _starsElements.Length; i++)
            {
                _starsElements[i].SetHidden();
            }
        }
    }
}

/*
 * Shows a place badge and number. Places 1 to 3 each get their own badge, larger places get a
 * generic one, and the text shows the number followed by a dot.
 */
using TMPro;
using UnityEngine;

namespace Zalvevex.Endless.UI.ResultScreen.Facebook {
    public class FacebookAvatarPlaceNumber : MonoBehaviour {
        public GameObject _firstPlaceBadge;
        public GameObject _secondPlaceBadge;
        public GameObject _thirdPlaceBadge;
        public GameObject _noPlaceBadge;
        public TextMeshProUGUI _placeNoText;

        public void SetBadge(int placeNo) {
            SetImage(placeNo);
            SetText(placeNo);
        }

        private void SetImage(int placeNo) {
            _firstPlaceBadge.SetActive(placeNo == 1);
            _secondPlaceBadge.SetActive(placeNo == 2);
            _thirdPlaceBadge.SetActive(placeNo == 3);
            // Zero or a negative place leaves all four badges hidden. Place 7 shows only this
            // badge, with the text "7.".
            _noPlaceBadge.SetActive(placeNo > 3);
        }

        private void SetText(int placeNo) {
            _placeNoText.SetText("{0}.", placeNo);
        }
    }
}

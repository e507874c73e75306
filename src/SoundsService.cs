/*
 * Mutes or unmutes music and sound effects together through their temporary enabled setting.
 */
using Zalvevex;
namespace Zalvevex {
    public class SoundsService {
        public void Mute() {
            SetEnabled(false);
        }

        public void Unmmute() {
            SetEnabled(true);
        }

        private void SetEnabled(bool value) {
            Music.SetTemporaryEnabled(value);
            SFX.SetTemporaryEnabled(value);
        }
    }
}

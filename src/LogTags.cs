/*
 * Holds shared string constants used as log tags.
 */
namespace Zalvevex {
    public class LogTags {
        public const string TRICKS = "Tricks";
    }
}

///<summary>
/// Specific events that you want to track
///</summary>
namespace Zalvevex
{
    /// <summary>
    /// Lower snake_case event-name strings, read through static fields; the class has no instance
    /// members.
    /// </summary>
    public class SpecificEvents
    {
        /// <summary>
        /// These fields are static but neither const nor readonly, so code anywhere in the program
        /// can reassign them while it runs.
        /// </summary>
        public static string NONE = "none";
        public static string TRICK_FAIL = "trick_fail";
        public static string SCORE = "score";
        public static string LEVEL_UP = "level_up";
        public static string ITEM_BOUGHT = "item_bought";
        public static string ITEM_EQUIPED = "item_equiped";
        public static string CONSUMABLE_USED = "consumable_used";
        public static string CONSUMABLE_BOUGHT = "consumable_bought";
        public static string CURRENCY_SPENT = "currency_spent";
        public static string CURRENCY_GAIN = "currency_gain";
        public static string IN_APP_CURRENCY_GAIN = "in_app_currency_gain";
        /// <summary>
        /// The field name and the value differ here: IN_APP_GEMS_GAIN holds "gems_currency_gain".
        /// </summary>
        public static string IN_APP_GEMS_GAIN = "gems_currency_gain";
        public static string GAME_PLAYED = "game_played";
        public static string STAGE_COMPLETED = "stage_completed";
        public static string STAGE_FAILED = "stage_failed";
        public static string CHARACTER_GENDER = "character_gender";
        public static string LOCATION_LOADED = "location_loaded";
        /// <summary>
        /// Any new event name follows the same pattern of a public static string holding its
        /// snake_case value.
        /// </summary>
        public static string TRICK_EFFECTIVENESS = "trick_effectiveness";
    }
}

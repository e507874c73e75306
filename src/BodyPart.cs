namespace Zalvevex
{
    /// <summary>
    /// Values are explicit; FAIL sits at 99, well apart from the body parts numbered 1 to 4.
    /// </summary>
    public enum BodyPart
    {
        NONE = 0,

        // Main body parts
        HEAD = 1,
        FOOT = 2,
        NECK = 3,
        KNEE = 4,

        // Fail bounds
        FAIL = 99
    }
}

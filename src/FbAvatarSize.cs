namespace Zalvevex
{
    /// <summary>
    /// Names stay lower case; the side comments give each size in pixels, e.g. large is 200x200.
    /// </summary>
    public enum FbAvatarSize
    {
        small, // 50x50
        normal, // 100x100
        album, // 128x128
        large, // 200x200
        square, // 60x60
    }
}

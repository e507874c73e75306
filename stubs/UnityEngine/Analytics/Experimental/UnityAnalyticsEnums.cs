// The game's own copy of Unity Analytics types, moved here from src/UnityEngine so the analytics stand-in can use them.
namespace UnityEngine.Analytics.Experimental
{
    /// <summary>
    /// None is 0 here and in the enums below, so an unassigned field reads as None.
    /// </summary>
    public enum AuthorizationNetwork
    {

        None,

        Internal,

        Facebook,

        Twitter,

        Google,

        GameCenter,
    }

    public enum ShareType
    {

        None,

        TextOnly,

        Image,

        Video,

        Invite,

        Achievement,
    }

    public enum SocialNetwork
    {

        None,
        Facebook,
        Twitter,
        Instagram,
        GooglePlus,
        Pinterest,
        WeChat,
        Weibo,
        QQ,
        Zhihu,
        VK,
        OK_ru
    }
}

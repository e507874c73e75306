/*
 * Plain request-body structs, one per server call, each holding only public fields so the whole
 * struct can be written out as a body; [Serializable] marks them for serializers that require that
 * attribute. Eleven of them carry a token string, while GetTopTeamsParams, GetUserStatsParams and
 * SendNewParams carry none. Every id field is a long.
 */
using System;

namespace Zalvevex.Http {

    [Serializable]
    public struct GetTopTeamsParams {
        public long teamId;
        public int topCount;
    }

    [Serializable]
    public struct GetUserStatsParams {
        public long userId;
    }

    [Serializable]
    public struct JoinTeamParams {
        public long teamId;
        public string token;
    }

    [Serializable]
    public struct KickPlayerParams {
        public long teamId;
        public string token;
        public long userId;
    }

    [Serializable]
    public struct LeaveTeamParams {
        public long teamId;
        public string token;
    }

    [Serializable]
    public struct LogInappPurchaseParams {
        public string inappType;
        public string token;
    }

    [Serializable]
    public struct LoginParams {
        public string token;
        public string device;
        public string platform;
    }

    [Serializable]
    public struct PromoteUserParams {
        public long userId;
        public string token;
    }

    /// <summary>
    /// Unlike most structs here, SendNewParams has no token, so author and userId travel as plain
    /// fields in the body.
    /// </summary>
    [Serializable]
    public struct SendNewParams {
        public string author;
        public long userId;
        public string message;
        public long channelId;
    }

    [Serializable]
    public struct SetFacebookIdParams {
        public string fbId;
        public string token;
    }

    [Serializable]
    public struct SetIsPrivateParams {
        public long teamId;
        public string token;
        public bool isPrivate;
    }

    [Serializable]
    public struct SetKickStatsParams {
        public int accuracy;
        /// <summary>
        /// perfectRatio is an int, so any fractional ratio must be scaled to a whole number before
        /// it is set.
        /// </summary>
        public int perfectRatio;
        public string token;
    }

    [Serializable]
    public struct SetLastStageParams {
        public int stage;
        public string token;
    }

    [Serializable]
    public struct SetUsernameParams {
        public string username;
        public string token;
    }    
}

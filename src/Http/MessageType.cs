/*
 * Tags a message as user-written, system-generated or a match result.
 */
namespace Zalvevex.Http {

    public enum MessageType {
        UserMessage,
        SystemMessage,
        MatchResultMessage
    }
}

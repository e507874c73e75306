/*
 * Shared REST constants: the JSON content-type value, HTTP verbs, and user ranks from Leader down
 * to None.
 */
namespace Zalvevex.Http {

    public static class RestHeadersValues {
        public const string ApplicationJson = "application/json";
    }

    public enum RestMethods {
        GET, PUT, DELETE, PATCH, POST
    }

    public enum UserRank {
        Leader, Elder, Member, None
    }
}

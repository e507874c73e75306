/*
 * Three states a request can be in: idle, pending or in progress.
 */
namespace Zalvevex.SocialSystems.Facebook {

    public enum RequestState {
        Idle, Pending, InProgress
    }
}

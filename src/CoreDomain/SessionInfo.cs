/*
 * Pairs an auth token with a session id; unlike SessionDTO, it has no user id.
 */
namespace CoreDomain
{
    public class SessionInfo
    {
        public string AuthToken { get; set; }
        public string SessionId { get; set; }
    }
}

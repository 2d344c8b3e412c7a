/*
 * Carries a session id, an auth token and a user id as plain values.
 */
namespace CoreDomain
{
    public class SessionDTO
    {
        public string SessionID { get; set; }
        public string AuthToken { get; set; }
        public int UserId { get; set; }
    }
}

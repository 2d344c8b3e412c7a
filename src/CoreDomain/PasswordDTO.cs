/*
 * Carries a user id together with an old and a new password string.
 */
namespace CoreDomain
{
    public class PasswordDTO
    {
        public int UserId { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}

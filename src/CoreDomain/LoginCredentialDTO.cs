/*
 * Carries only an email id string.
 */
namespace CoreDomain
{
    public class LoginCredentialDTO
    {
        public string EmailId { get; set; }
    }
}

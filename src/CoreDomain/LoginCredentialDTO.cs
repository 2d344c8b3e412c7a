namespace CoreDomain
{
    public class LoginCredentialDTO
    {
    }
}

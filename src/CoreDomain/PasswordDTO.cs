namespace CoreDomain
{
    public class PasswordDTO
    {
    }
}

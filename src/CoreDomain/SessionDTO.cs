namespace CoreDomain
{
    public class SessionDTO
    {
    }
}

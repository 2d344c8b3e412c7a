/*
 * Declares a login type with no properties, so it carries no data.
 */
namespace CoreDomain
{
    public class LoginDTO
    {
    }
}

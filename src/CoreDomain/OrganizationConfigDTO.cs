/*
 * Holds, per organization and module, an authorization API URL, an HMS API URL and an HMS auth
 * token, all as plain strings.
 */
namespace CoreDomain
{
    public class OrganizationConfigDTO
    {
        public int OrganizationId { get; set; }
        public int ModuleId { get; set; }
        public string AuthorizationApiUrl { get; set; }
        public string HmsApiUrl { get; set; }
        public string HmsAuthToken { get; set; }
    }
}

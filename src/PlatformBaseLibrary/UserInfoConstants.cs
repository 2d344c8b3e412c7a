/*
 * Holds fixed response texts for failure, invalid request and unauthenticated user cases.
 */
namespace PlatformBaseLibrary
{
    public static class UserInfoConstants
    {
        public const string Failure = "Failure";
        public const string InvalidRequest = "Invalid request";
        public const string NotAuthenticatedUser = "User is not authenticated";
    }
}

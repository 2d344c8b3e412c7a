/*
 * Signs in known users and checks their roles, branches and the user record from verification,
 * which must carry no password. Bad passwords, unknown users and unknown ids are asserted through
 * Send, which hands back the error instead of throwing. PasswordJobs changes one user's password,
 * checks that only the new one works, and in its finally block sets it back to the original
 * whichever step was reached.
 */
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Sign-in and password jobs, answered by the Authorize stand-in (stubs/PlatformServices, data.json).</summary>
    [Collection("api")]
    public class LoginTests
    {
        private readonly Api api;
        public LoginTests(Api api) { this.api = api; }

        [Fact]
        public async Task KnownUserSignsInWithRolesAndBranches()
        {
            var roles = await api.Get("Login/GetRoles?EmailId=admin@hospital.local&Password=admin123");
            // The first user has roles 1 and 2, returned in that order.
            Assert.Equal(new[] { 1, 2 }, roles.Select(r => (int)r["RoleId"]));

            var user = await api.Get("Login/GetLoginVerification?UserId=1");
            Assert.Equal("admin@hospital.local", (string)user["EmailId"]);
            // Verification returns the user without a Password value.
            Assert.Null(user["Password"]);

            // Passing BranchId narrows the user's roles to the single role held in branch 2.
            var branchRoles = await api.Get("Login/GetRolesByUserId?UserId=1&BranchId=2");
            Assert.Equal(2, (int)Assert.Single(branchRoles)["RoleId"]);

            var branches = await api.Get("Login/GetBranchesByUserId?UserId=2");
            Assert.Equal("Main", (string)Assert.Single(branches)["BranchName"]);
        }

        [Fact]
        public async Task UnknownUserOrWrongPasswordIsRefused()
        {
            // A wrong password gives an error and an empty result instead of an exception.
            var (result, error) = await api.Send(HttpMethod.Get, "Login/GetRoles?EmailId=admin@hospital.local&Password=wrong");
            Assert.NotNull(error);
            Assert.False(result.HasValues);

            (result, error) = await api.Send(HttpMethod.Get, "Login/GetRoles?EmailId=nobody@hospital.local&Password=admin123");
            Assert.NotNull(error);

            (result, error) = await api.Send(HttpMethod.Get, "Login/GetLoginVerification?UserId=99");
            Assert.NotNull(error);

            (result, error) = await api.Send(HttpMethod.Get, "Password/GetUserById?id=99");
            Assert.NotNull(error);
        }

        [Fact]
        public async Task PasswordJobs()
        {
            // The wrong old password is refused; the right one, on the next line, answers true.
            var (result, error) = await api.Send(HttpMethod.Post, "Password/ChangePassword", new { UserId = 2, OldPassword = "wrong", NewPassword = "new123" });
            Assert.NotNull(error);
            Assert.True((bool)await api.Post("Password/ChangePassword", new { UserId = 2, OldPassword = "store123", NewPassword = "new123" }));
            try
            {
                Assert.Single(await api.Get("Login/GetRoles?EmailId=store@hospital.local&Password=new123"));
                (result, error) = await api.Send(HttpMethod.Get, "Login/GetRoles?EmailId=store@hospital.local&Password=store123");
                // Once changed, the old password no longer signs in.
                Assert.NotNull(error);
                // a password with query-string delimiters reaches the Authorize service as typed
                Assert.True((bool)await api.Post("Password/ChangePassword", new { UserId = 2, OldPassword = "new123", NewPassword = "new+&123" }));
                // EscapeDataString encodes + and &, so the query carries the password literally;
                // unescaped, & would split the parameter and + would read as a space.
                Assert.Single(await api.Get("Login/GetRoles?EmailId=store@hospital.local&Password=" + Uri.EscapeDataString("new+&123")));
            }
            finally
            {
                // Both passwords the user may hold are tried, because a failed assertion can stop
                // the test after either change; the call that does not match just returns an error
                // through Send, which is ignored.
                foreach (string password in new[] { "new123", "new+&123" })
                    await api.Send(HttpMethod.Post, "Password/ChangePassword", new { UserId = 2, OldPassword = password, NewPassword = "store123" });
            }

            // Looking a user up by e-mail gives back their UserId, and GetUserById gives back the
            // e-mail.
            var user = await api.Get("Password/GetUserMailId?EmailId=store@hospital.local");
            Assert.Equal(2, (int)user["UserId"]);

            user = await api.Get("Password/GetUserById?id=2");
            Assert.Equal("store@hospital.local", (string)user["EmailId"]);

            // Sending the reset mail succeeds for a known e-mail, while an unknown one comes back
            // as an error.
            Assert.True((bool)await api.Post("Password/ForgotPasswordSendMail", new { EmailId = "store@hospital.local" }));
            (result, error) = await api.Send(HttpMethod.Post, "Password/ForgotPasswordSendMail", new { EmailId = "nobody@hospital.local" });
            Assert.NotNull(error);
        }
    }
}

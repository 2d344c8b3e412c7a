/*
 * Declares internal login steps that all return dynamic: roles by email and password, login by
 * user id, and a user's branches and roles.
 */
using PlatformBaseLibrary;
using CoreDomain;
using Microsoft.VisualBasic;

namespace PlatformBusiness.Business
{
    interface ILoginBL
    {
        dynamic GetRoles(string EmailId, string Password);
        dynamic Login(int UserId);
        dynamic GetBranchesByUserId(int UserId);
        dynamic GetRolesByUserId(int UserId, int BranchId);
    }
}

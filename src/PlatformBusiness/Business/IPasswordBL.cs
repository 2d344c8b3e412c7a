/*
 * Declares internal password operations: change, user lookup by email or id, and a forgot-password
 * mail. All of them return dynamic.
 */
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IPasswordBL
    {
        dynamic ChangePassword(PasswordDTO objPassword);
        dynamic GetUserMailId(string EmailId);
        dynamic GetUserById(int id);
        dynamic ForgotPasswordSendMail(LoginCredentialDTO objLoginCredential);
    }
}

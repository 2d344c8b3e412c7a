/*
 * Validates an ErrorInfo by requiring a non-blank Code and then a non-blank Message.
 */
using PlatformBaseLibrary;

namespace CoreRules
{
    public static class ErrorInfoRules
    {
        public static bool IsValid(ErrorInfo objErrorInfo, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objErrorInfo.Code))
                message = "Code is required";
            else if (string.IsNullOrWhiteSpace(objErrorInfo.Message))
                message = "Message is required";
            // Returns false with the first missing field named in message.
            return message.Length == 0;
        }
    }
}

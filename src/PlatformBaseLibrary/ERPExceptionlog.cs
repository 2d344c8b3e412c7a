/*
 * Holds a generic database error message as a shared constant.
 */
namespace PlatformBaseLibrary
{
    public static class ERPExceptionlog
    {
        public const string DbException = "A database error occurred.";
    }
}

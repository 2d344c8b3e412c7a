/*
 * A plain data class for an error record. It holds the code, name, message and type, the module,
 * entity and task where the error arose, and fields for user, session, creator and timestamps.
 */
namespace PlatformBaseLibrary
{
    /// <summary>
    /// An error as the services answer it, and as the ErrorInfo job stores it.
    /// </summary>
    public class ErrorInfo
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// ModuleId and EntityId are short, so their values must fit between -32768 and 32767.
        /// </summary>
        public short ModuleId { get; set; }
        public short EntityId { get; set; }
        public int TaskId { get; set; }
        public string ErrorType { get; set; }
        public string InnerException { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public int UserId { get; set; }
        public int SessionId { get; set; }
        public int CreatedBy { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
